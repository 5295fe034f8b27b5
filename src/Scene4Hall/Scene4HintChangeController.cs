/*
 * Sets the hall hint step from player progress. At Start, unless the step is already 8, it
 * subscribes to eight watched objects, to the global hint callbacks and to inventory additions,
 * and reloads the item, poison and puzzle-hint flags. Each handler picks the next step from those
 * flags. Getting the matches sets step 8 and hides the button. Entering the box hides the button,
 * and viewing the picture switches to step 5 until leaving restores the previous step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using GlobalScripts;

namespace Scene4Hall
{
    // контроллер дополнительных подсказок для статических объектов со сменой подсказок (зависит от сцены)
    public class Scene4HintChangeController : MonoBehaviour
    {
        public List<GameObject> changeHintObjects;
        public GameObject hintButton;
        private bool item1PickedUp;
        private bool item2PickedUp;
        private bool poisonPickedUp;
        private bool hintPickedUp;
        private bool boxOpened;
        private int itemCounter;
        private int savedHintNumber;
        // Start is called before the first frame update
        void Start()
        {
            // A stored step of 8 hides the button and skips every subscription, so none of the
            // handlers below run.
            if (hintButton.GetComponent<Scene4Hint>().HintSubnumber == 8)
            {
                hintButton.SetActive(false);
            }
            else
            {
                changeHintObjects[0].GetComponent<OnColliderClickCheckpointChange>().OnReact += Item1Picked;
                changeHintObjects[1].GetComponent<OnColliderClickCheckpointChange>().OnReact += Item2Picked;
                changeHintObjects[2].GetComponent<OnClickSetActiveObjects>().OnPress += Obj3Active;
                changeHintObjects[3].GetComponent<OnClickSetActiveObjects>().OnPress += Obj3Inactive;
                changeHintObjects[4].GetComponent<OnClickSetActiveObjects>().OnPress += PictIn;
                changeHintObjects[5].GetComponent<OnClickSetActiveObjects>().OnPress += PictOut;
                changeHintObjects[6].GetComponent<OnClickSetActiveObjects>().OnPress += ToBox;
                changeHintObjects[7].GetComponent<OnClickSetActiveObjects>().OnPress += OutBox;
                // Shared callbacks are cleared first so only this controller's handlers remain;
                // closing a hint reuses Obj3Inactive to recompute the step.
                AdditionalUIItemsController.Instance.OnHintOpen = null;
                AdditionalUIItemsController.Instance.OnHintClose = null;
                AdditionalUIItemsController.Instance.OnHintOpen += HintOpened;
                AdditionalUIItemsController.Instance.OnHintClose += Obj3Inactive;
                SimpleQuest.Instance.Inventory.onItemAddedHintChange = null;
                SimpleQuest.Instance.Inventory.onItemAddedHintChange += MatchesPickedUp;
                item1PickedUp = Convert.ToBoolean(PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Item1"));
                item2PickedUp = Convert.ToBoolean(PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Item2"));
                // Poison and puzzle-hint flags use global keys, unlike the scene-prefixed item
                // flags; ChemicalMachine.Win sets the poison flag.
                poisonPickedUp = Convert.ToBoolean(PlayerPrefs.GetInt("PoisonPickedUp"));
                hintPickedUp = Convert.ToBoolean(PlayerPrefs.GetInt("PuzzleHintPickedUp"));
                if (hintPickedUp)
                {
                    Obj3Inactive();
                }
                // Step 2 with the poison already obtained moves straight to step 3.
                if (hintButton.GetComponent<Scene4Hint>().HintSubnumber == 2 && poisonPickedUp)
                {
                    hintButton.GetComponent<Scene4Hint>().HintSubnumber = 3;
                }
            }
        }

        /// <summary>
        /// Sets step 2 if the other item is taken, otherwise 1. The poison overrides this with 6
        /// when the puzzle hint is taken, else 3. For example, item 2 taken and no poison gives 2,
        /// and poison plus puzzle hint gives 6.
        /// </summary>
        public void Item1Picked()
        {
            hintButton.GetComponent<Scene4Hint>().arrowsParent.SetActive(false);
            if (item2PickedUp)
            {
                hintButton.GetComponent<Scene4Hint>().HintSubnumber = 2;
            }
            else
            {
                hintButton.GetComponent<Scene4Hint>().HintSubnumber = 1;
            }
            item1PickedUp = true;
            PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Item1", 1);
            if (poisonPickedUp)
            {
                if (hintPickedUp)
                {
                    hintButton.GetComponent<Scene4Hint>().HintSubnumber = 6;
                }
                else
                {
                    hintButton.GetComponent<Scene4Hint>().HintSubnumber = 3;
                }
            }
        }
        public void Item2Picked()
        {
            hintButton.GetComponent<Scene4Hint>().arrowsParent.SetActive(false);
            if (item1PickedUp)
            {
                hintButton.GetComponent<Scene4Hint>().HintSubnumber = 2;
            }
            else
            {
                hintButton.GetComponent<Scene4Hint>().HintSubnumber = 1;
            }
            item2PickedUp = true;
            PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Item2", 1);
            if (poisonPickedUp)
            {
                if (hintPickedUp)
                {
                    hintButton.GetComponent<Scene4Hint>().HintSubnumber = 6;
                }
                else
                {
                    hintButton.GetComponent<Scene4Hint>().HintSubnumber = 3;
                }
            }
        }
        public void Obj3Active()
        {
            hintButton.GetComponent<Scene4Hint>().arrowsParent.SetActive(false);
            hintButton.GetComponent<Scene4Hint>().HintSubnumber = 4;
        }
        /// <summary>
        /// Without the poison the step is 2; with it, 6 or 3 depending on the puzzle hint. While
        /// boxOpened is set, the button is hidden afterwards.
        /// </summary>
        public void Obj3Inactive()
        {
            if (poisonPickedUp)
            {
                if (hintPickedUp)
                {
                    hintButton.GetComponent<Scene4Hint>().HintSubnumber = 6;
                }
                else
                {
                    hintButton.GetComponent<Scene4Hint>().HintSubnumber = 3;
                }
            }
            else
            {
                hintButton.GetComponent<Scene4Hint>().HintSubnumber = 2;
            }
            if (boxOpened)
            {
                hintButton.SetActive(false);
            }
        }

        /// <summary>
        /// Shows the button unless the step is 8; opening the matches game hint image switches to
        /// step 7, so activeHint must be set when this fires.
        /// </summary>
        public void HintOpened()
        {
            if (hintButton.GetComponent<Scene4Hint>().HintSubnumber != 8)
            {
                hintButton.SetActive(true);
            }
            if (AdditionalUIItemsController.Instance.activeHint.name == "MatchesGameHintImage")
            {
                hintButton.GetComponent<Scene4Hint>().HintSubnumber = 7;
            }
        }

        /// <summary>
        /// Any added item hides the arrows, but only MagicMatches sets step 8, disables the box
        /// hint buttons and hides the button.
        /// </summary>
        public void MatchesPickedUp(string key)
        {
            hintButton.GetComponent<Scene4Hint>().arrowsParent.SetActive(false);
            if (key == "MagicMatches")
            {
                hintButton.GetComponent<Scene4Hint>().HintSubnumber = 8;
                AdditionalUIItemsController.Instance.DeactivateButtons(Hints.PazzleBox);
                hintButton.SetActive(false);
            }
        }

        /// <summary>
        /// Saves the current step before switching to 5 so PictOut can restore it; PictOut without
        /// a prior PictIn restores 0.
        /// </summary>
        public void PictIn()
        {
            hintButton.GetComponent<Scene4Hint>().arrowsParent.SetActive(false);
            savedHintNumber = hintButton.GetComponent<Scene4Hint>().HintSubnumber;
            hintButton.GetComponent<Scene4Hint>().HintSubnumber = 5;
        }
        public void PictOut()
        {
            hintButton.GetComponent<Scene4Hint>().arrowsParent.SetActive(false);
            hintButton.GetComponent<Scene4Hint>().HintSubnumber = savedHintNumber;
            savedHintNumber = 0;
        }

        /// <summary>
        /// boxOpened also makes Obj3Inactive hide the button if it runs while inside the box.
        /// </summary>
        public void ToBox()
        {
            hintButton.GetComponent<Scene4Hint>().arrowsParent.SetActive(false);
            hintButton.SetActive(false);
            boxOpened = true;
        }
        public void OutBox()
        {
            if (hintButton.GetComponent<Scene4Hint>().HintSubnumber != 8)
            {
                hintButton.SetActive(true);
            }
            boxOpened = false;
        }
    }
}
