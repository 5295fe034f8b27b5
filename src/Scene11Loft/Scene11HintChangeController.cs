/*
 * Keeps the loft's shared hint button in step with the player's progress, both its stage and
 * whether it is shown. Start hooks handlers onto click, item-use and win events of the objects in
 * changeHintObjects, restores which items were picked up, and sets the button's visibility for the
 * side the scene loads on. Each handler first clears any running arrow, then raises the stage
 * through Scene11Hint.HintSubnumber or shows or hides the button for the screen just entered. The
 * stages run in order: 1 PutMeatToBox, 2 CloseBox, 3 taking the Crutch, 4 OnCruthUse, 5
 * SwitcherPassed, 6 the last of Stripper, Wrench and Chuck, 7 RobotGamePowerOn, 8 RobotGameWin.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Scene11Loft
{
    public class Scene11HintChangeController : MonoBehaviour
    {
        /// <summary>
        /// The indices are fixed. Start needs entries 0 to 5 and 8 to 15 to carry the components it
        /// asks for, and FromSwitcherToMainScreen swaps entries 6 and 7, so reordering this list
        /// rewires the handlers.
        /// </summary>
        public List<GameObject> changeHintObjects;
        public GameObject hintButton;

        private int itemCounter;

        /// <summary>
        /// These flags track the Crutch, Stripper, Wrench and Chuck. They are mirrored in
        /// PlayerPrefs as the scene name plus Item1 to Item4, so they survive reloads.
        /// </summary>
        private bool item1PickedUp;
        private bool item2PickedUp;
        private bool item3PickedUp;
        private bool item4PickedUp;

        // Start is called before the first frame update
        void Start()
        {
            changeHintObjects[0].GetComponent<OnReactWithItemCheckpointChange>().OnReact += PutMeatToBox;
            changeHintObjects[1].GetComponent<OnColliderClickCheckpointChange>().OnReact += CloseBox;
            changeHintObjects[2].GetComponent<OnReactWithItemCheckpointChange>().OnReact += OnCruthUse;
            changeHintObjects[3].GetComponent<OnClickSetActiveObjects>().OnPress += ToLeftSide;
            changeHintObjects[4].GetComponent<OnClickSetActiveObjects>().OnPress += ToStartSide;
            changeHintObjects[5].GetComponent<OnClickSetActiveObjects>().OnPress += ToZoomSwitcher;
            changeHintObjects[8].GetComponent<OnClickSetActiveObjects>().OnPress += ToSwitcher;
            changeHintObjects[9].GetComponent<CrutchGameController>().onWin += SwitcherPassed;
            changeHintObjects[10].GetComponent<OnColliderClickCheckpointChange>().OnReact += ToStartSide;
            changeHintObjects[11].GetComponent<OnColliderClickCheckpointChange>().OnReact += ToLoftSecondPart;
            changeHintObjects[12].GetComponent<OnClickSetActiveObjects>().OnPress += ToRobotGame;
            changeHintObjects[13].GetComponent<OnClickSetActiveObjects>().OnPress += ToLoftSecondPart;
            changeHintObjects[14].GetComponent<RobotGameStateController>().onWin += RobotGameWin;
            changeHintObjects[15].GetComponent<StripperReaction>().onAction += RobotGamePowerOn;

            item1PickedUp = System.Convert.ToBoolean(PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Item1"));
            item2PickedUp = System.Convert.ToBoolean(PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Item2"));
            item3PickedUp = System.Convert.ToBoolean(PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Item3"));
            item4PickedUp = System.Convert.ToBoolean(PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Item4"));
            // On the second side the button stays visible only at stage 5, which matches
            // ToLoftSecondPart.
            if(PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "SecondSide") == 1)
            {
                if(hintButton.GetComponent<Scene11Hint>().HintSubnumber != 5)
                {
                    hintButton.SetActive(false);
                    hintButton.GetComponent<Scene11Hint>().arrowsParent.SetActive(false);
                }
            }
            else
            {
                // On the start side the button is hidden from stage 5 on, or once the crutch is
                // taken, which matches what ItemsTaken and SwitcherPassed do at run time.
                if(hintButton.GetComponent<Scene11Hint>().HintSubnumber >= 5)
                {
                    hintButton.SetActive(false);
                    hintButton.GetComponent<Scene11Hint>().arrowsParent.SetActive(false);
                }
                if(item1PickedUp)
                {
                    hintButton.SetActive(false);
                    hintButton.GetComponent<Scene11Hint>().arrowsParent.SetActive(false);
                }
            }

            // Clearing these callbacks removes whatever handlers were set before this scene
            // started, so none of them fire here.
            GlobalScripts.AdditionalUIItemsController.Instance.OnHintOpen = null;
            GlobalScripts.AdditionalUIItemsController.Instance.OnHintClose = null;

            // Assigning null before subscribing leaves ItemsTaken as the only listener, and it
            // keeps a reload of the scene from adding the handler twice.
            SimpleQuest.Instance.Inventory.onItemAddedHintChange = null;
            SimpleQuest.Instance.Inventory.onItemAddedHintChange += ItemsTaken;
        }

        /// <summary>
        /// The left side never shows the hint button, whatever the stage.
        /// </summary>
        public void ToLeftSide()
        {
            hintButton.GetComponent<Scene11Hint>().HideArrow();
            hintButton.SetActive(false);
            hintButton.GetComponent<Scene11Hint>().arrowsParent.SetActive(false);
        }

        /// <summary>
        /// The button is switched on only below stage 3. At other stages it keeps whatever active
        /// state it already had.
        /// </summary>
        public void ToStartSide()
        {
            hintButton.GetComponent<Scene11Hint>().HideArrow();
            PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "SecondSide", 0);
            if (hintButton.GetComponent<Scene11Hint>().HintSubnumber < 3)
            {
                hintButton.SetActive(true);
            }

            hintButton.GetComponent<Scene11Hint>().arrowsParent.SetActive(false);
        }

        /// <summary>
        /// Only stage 5 has a hint here, so every other stage hides the button.
        /// </summary>
        public void ToLoftSecondPart()
        {
            hintButton.GetComponent<Scene11Hint>().HideArrow();
            PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "SecondSide", 1);
            if (hintButton.GetComponent<Scene11Hint>().HintSubnumber == 5)
            {
                hintButton.SetActive(true);
            }
            else
                hintButton.SetActive(false);

            hintButton.GetComponent<Scene11Hint>().arrowsParent.SetActive(false);
        }

        public void ToRobotGame()
        {
            hintButton.GetComponent<Scene11Hint>().HideArrow();
            hintButton.SetActive(true);
        }

        /// <summary>
        /// The zoomed switcher offers a hint only at stage 3, after the crutch is taken and before
        /// it is used.
        /// </summary>
        public void ToZoomSwitcher()
        {
            hintButton.GetComponent<Scene11Hint>().HideArrow();

            if (hintButton.GetComponent<Scene11Hint>().HintSubnumber == 3)
            {
                hintButton.SetActive(true);
            }
            else
            {
                hintButton.SetActive(false);
                hintButton.GetComponent<Scene11Hint>().arrowsParent.SetActive(false);
            }
        }

        /// <summary>
        /// Leaving the zoom hides the button from stage 3 on and shows it again at earlier stages.
        /// </summary>
        public void OutOfZoomSwitcher()
        {
            hintButton.GetComponent<Scene11Hint>().HideArrow();

            if (hintButton.GetComponent<Scene11Hint>().HintSubnumber >= 3)
            {
                hintButton.SetActive(false);
            }
            else
                hintButton.SetActive(true);

            hintButton.GetComponent<Scene11Hint>().arrowsParent.SetActive(false);
        }

        /// <summary>
        /// Swaps the switcher screen (entry 7) for the main screen (entry 6) and hides the button.
        /// Scene11Hint calls this at stage 4 before it plays its arrow.
        /// </summary>
        public void FromSwitcherToMainScreen()
        {
            hintButton.GetComponent<Scene11Hint>().HideArrow();
            changeHintObjects[7].SetActive(false);
            changeHintObjects[6].SetActive(true);
            hintButton.SetActive(false);
            hintButton.GetComponent<Scene11Hint>().arrowsParent.SetActive(false);
        }

        public void ToSwitcher()
        {
            hintButton.GetComponent<Scene11Hint>().HideArrow();
            hintButton.SetActive(true);
            hintButton.GetComponent<Scene11Hint>().arrowsParent.SetActive(false);
        }

        public void PutMeatToBox()
        {
            hintButton.GetComponent<Scene11Hint>().HideArrow();
            hintButton.GetComponent<Scene11Hint>().HintSubnumber = 1;
        }

        public void CloseBox()
        {
            hintButton.GetComponent<Scene11Hint>().HideArrow();
            hintButton.GetComponent<Scene11Hint>().HintSubnumber = 2;
        }

        public void OnCruthUse()
        {
            hintButton.GetComponent<Scene11Hint>().HideArrow();
            hintButton.GetComponent<Scene11Hint>().HintSubnumber = 4;
        }

        /// <summary>
        /// Stage 5 has a hint only on the second side, so the button is hidden here.
        /// </summary>
        public void SwitcherPassed()
        {
            hintButton.GetComponent<Scene11Hint>().HideArrow();
            hintButton.GetComponent<Scene11Hint>().HintSubnumber = 5;
            hintButton.SetActive(false);
        }

        public void RobotGamePowerOn()
        {
            hintButton.GetComponent<Scene11Hint>().HideArrow();
            hintButton.GetComponent<Scene11Hint>().HintSubnumber = 7;
        }

        /// <summary>
        /// Stage 8 has no case in Scene11Hint.ShowHint, so the button is hidden.
        /// </summary>
        public void RobotGameWin()
        {
            hintButton.GetComponent<Scene11Hint>().HideArrow();
            hintButton.GetComponent<Scene11Hint>().HintSubnumber = 8;
            hintButton.SetActive(false);
        }

        /// <summary>
        /// Gets the key of each item added to the inventory; any other key only clears the arrow.
        /// The Crutch sets stage 3 and hides the button. For the three tools, each branch checks
        /// the other two flags before it sets its own, so stage 6 is set when the last of the three
        /// arrives, in any order. For example, with Stripper, then Wrench, then Chuck, only the
        /// Chuck branch finds both other flags true.
        /// </summary>
        public void ItemsTaken(string key)
        {
            hintButton.GetComponent<Scene11Hint>().HideArrow();
            if (key == "Crutch")
            {
                item1PickedUp = true;
                if (item1PickedUp)
                {
                    hintButton.SetActive(false);
                }
                PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Item1", 1);
                hintButton.GetComponent<Scene11Hint>().HintSubnumber = 3;
                hintButton.GetComponent<Scene11Hint>().arrowsParent.SetActive(false);
            }
            if (key == "Stripper")
            {
                if (item3PickedUp && item4PickedUp)
                {
                    hintButton.GetComponent<Scene11Hint>().HintSubnumber = 6;
                    hintButton.SetActive(false);
                }
                item2PickedUp = true;
                PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Item2", 1);
            }
            if (key == "Wrench")
            {
                if (item2PickedUp && item4PickedUp)
                {
                    hintButton.GetComponent<Scene11Hint>().HintSubnumber = 6;
                    hintButton.SetActive(false);
                }
                item3PickedUp = true;
                PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Item3", 1);
            }
            if (key == "Chuck")
            {
                if (item2PickedUp && item3PickedUp)
                {
                    hintButton.GetComponent<Scene11Hint>().HintSubnumber = 6;
                    hintButton.SetActive(false);
                }
                item4PickedUp = true;
                PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Item4", 1);
            }
        }
    }
}
