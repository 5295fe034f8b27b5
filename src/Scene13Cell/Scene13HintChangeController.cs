/*
 * Moves the Scene13Hint button through its hint stages as the player clicks scene objects, wins
 * the hands and sink puzzles, opens or closes the hint, or picks up "SinkKey". Each handler first
 * hides the arrow, then sets the button's visibility and may change HintSubnumber. Stages 1 and 2
 * alternate as the player goes to the sink or the center. Stage 3 marks the hint opened or the key
 * taken, and it keeps the button hidden on later visibility checks.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Scene13Cell
{
    public class Scene13HintChangeController : MonoBehaviour
    {
        public List<GameObject> changeHintObjects;

        public GameObject hintButton;

        int itemCounter;

        bool item1PickedUp;

        private void Start()
        {
            // changeHintObjects is read by fixed index 0 to 7, and each slot must hold the
            // component named on its line. Otherwise GetComponent returns null and the
            // subscription throws.
            changeHintObjects[0].GetComponent<OnColliderClickCheckpointChange>().OnReact += ToCenter;
            changeHintObjects[1].GetComponent<OnColliderClickCheckpointChange>().OnReact += ToSink;
            changeHintObjects[2].GetComponent<OnClickSetActiveObjects>().OnPress += ToArmature;
            changeHintObjects[3].GetComponent<OnClickSetActiveObjects>().OnPress += ToSink;
            changeHintObjects[4].GetComponent<OnClickSetActiveObjects>().OnPress += ToTelephone;
            changeHintObjects[5].GetComponent<OnClickSetActiveObjects>().OnPress += ToCenter;

            changeHintObjects[6].GetComponent<HandsGameLogicController>().onWin += CutRopes;
            changeHintObjects[7].GetComponent<SinkController>().onWin += SinkSolve;

            // Plain assignment replaces whatever hint-open and hint-close handlers were set
            // before.
            GlobalScripts.AdditionalUIItemsController.Instance.OnHintOpen = HintOpened;
            GlobalScripts.AdditionalUIItemsController.Instance.OnHintClose = HintClose;

            // PlayerPrefs returns 0 for a missing key, so item1PickedUp starts false until the key
            // has been saved as 1.
            item1PickedUp = System.Convert.ToBoolean(PlayerPrefs.GetInt(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + "Item1"));

            // The button shows only at stage 2 or lower; stage 3 keeps it hidden.
            if (hintButton.GetComponent<Scene13Hint>().HintSubnumber <= 2)
            {
                hintButton.SetActive(true);
            }
            else
            {
                hintButton.SetActive(false);
            }

            // Clearing the delegate before subscribing leaves ItemsTaken as its only handler.
            SimpleQuest.Instance.Inventory.onItemAddedHintChange = null;
            SimpleQuest.Instance.Inventory.onItemAddedHintChange += ItemsTaken;
        }

        public void ToCenter()
        {
            hintButton.GetComponent<Scene13Hint>().HideArrow();

            if (hintButton.GetComponent<Scene13Hint>().HintSubnumber <= 2)
            {
                hintButton.SetActive(true);
            }
            else
            {
                hintButton.SetActive(false);
            }

            // Going to the center moves stage 1 to 2, and ToSink does the reverse, so these two
            // calls alternate the hint between those stages.
            if (hintButton.GetComponent<Scene13Hint>().HintSubnumber == 1)
            {
                hintButton.GetComponent<Scene13Hint>().HintSubnumber = 2;
            }
        }

        public void ToSink()
        {
            hintButton.GetComponent<Scene13Hint>().HideArrow();
            if (hintButton.GetComponent<Scene13Hint>().HintSubnumber <= 2)
            {
                hintButton.SetActive(true);
            }
            else
            {
                hintButton.SetActive(false);
            }

            if (hintButton.GetComponent<Scene13Hint>().HintSubnumber == 2)
            {
                hintButton.GetComponent<Scene13Hint>().HintSubnumber = 1;
            }
        }

        public void ToTelephone()
        {
            hintButton.GetComponent<Scene13Hint>().HideArrow();
            // The telephone and armature views hide the button at any stage without changing the
            // stage.
            hintButton.SetActive(false);
        }

        public void ToArmature()
        {
            hintButton.GetComponent<Scene13Hint>().HideArrow();
            hintButton.SetActive(false);
        }

        public void CutRopes()
        {
            hintButton.GetComponent<Scene13Hint>().HideArrow();
            // Winning the hands puzzle sets stage 1, so the next ToCenter or ToSink call shows the
            // button again.
            hintButton.GetComponent<Scene13Hint>().HintSubnumber = 1;
        }

        public void SinkSolve()
        {
            hintButton.GetComponent<Scene13Hint>().HideArrow();
        }

        public void HintOpened()
        {
            // Stage 3 is set before the button is shown, so the next ToCenter or ToSink check
            // hides it again.
            hintButton.GetComponent<Scene13Hint>().HintSubnumber = 3;
            hintButton.SetActive(true);
        }

        public void HintClose()
        {
            hintButton.SetActive(false);
        }

        public void ItemsTaken(string key)
        {
            hintButton.GetComponent<Scene13Hint>().HideArrow();

            if (key == "SinkKey")
            {
                item1PickedUp = true;

                if (item1PickedUp)
                {
                    hintButton.SetActive(false);
                }

                // This saved flag is what Start reads back, keyed by the active scene name.
                PlayerPrefs.SetInt(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + "Item1", 1);

                // Stage 3, together with the hidden button and arrowsParent, keeps the button
                // hidden on later ToCenter and ToSink calls.
                hintButton.GetComponent<Scene13Hint>().HintSubnumber = 3;
                hintButton.SetActive(false);
                hintButton.GetComponent<Scene13Hint>().arrowsParent.SetActive(false);
            }
        }

    }
}
