using System.Collections.Generic;
using UnityEngine;
using GlobalScripts;

namespace Scene9Bedroom
{
    /// <summary>
    /// Advances the hint stage as the scene's puzzle progresses and shows or hides the hint button
    /// for the current view. Start wires ten objects by list index, and each handler hides any
    /// showing arrow and may set the stage. The stages run 0 on start, 1 after the right side, 2
    /// after the piano win, 3 after the box opens, 4 after the matches react, and 5 after the
    /// matches win.
    /// </summary>
    public class Scene9HintChangeController : MonoBehaviour 
    {
        /// <summary>
        /// Order matters: each index must hold the component that Start fetches from it, for
        /// example index 4 a PianoController and index 9 a MatchesGameController.
        /// </summary>
        public List<GameObject> changeHintObjects;
        public GameObject hintButton;
    
        private int itemCounter;
        private bool pazzleSolved;
    
        void Start()
        {
            //0
            changeHintObjects[0].GetComponent<OnColliderClickCheckpointChange>().OnReact += ToRightSide;
            //1
            changeHintObjects[1].GetComponent<OnColliderClickCheckpointChange>().OnReact += ToLeftSide;
            //2
            changeHintObjects[2].GetComponent<OnClickSetActiveObjects>().OnPress += ToPiano;
            //3
            changeHintObjects[3].GetComponent<OnClickSetActiveObjects>().OnPress += OutOfPiano;
            //4
            changeHintObjects[4].GetComponent<PianoController>().onWin += OnPianoWin;
            //5
            changeHintObjects[5].GetComponent<OnReactWithItemCheckpointChange>().OnReact += ToOpenBox;
            //6
            changeHintObjects[6].GetComponent<OnClickSetActiveObjects>().OnPress += ToMachesGame;
            //7
            changeHintObjects[7].GetComponent<OnClickSetActiveObjects>().OnPress += ToLeftSide;
            //8
            changeHintObjects[8].GetComponent<OnReactWithItemCheckpointChange>().OnReact += MatchesReact;
            //9
            changeHintObjects[9].GetComponent<MatchesGameController>().onOpenBox += MatchesWin;
    
            // Stage 4 or above hides the button when the scene loads.
            if (hintButton.GetComponent<Scene9Hint>().HintSubnumber >= 4)
            {
                hintButton.SetActive(false);
            }
    
            // Clears the shared UI and inventory hint hooks, then adds ItemsTaken, so only this
            // scene's handler reacts to picked-up items.
            AdditionalUIItemsController.Instance.OnHintOpen = null;
            AdditionalUIItemsController.Instance.OnHintClose = null;
            SimpleQuest.Instance.Inventory.onItemAddedHintChange = null;
            SimpleQuest.Instance.Inventory.onItemAddedHintChange += ItemsTaken;
        }
    
        /// <summary>
        /// The final stage: the button stays hidden from then on, since ToMachesGame and Start both
        /// check for stage 5 or above.
        /// </summary>
        public void MatchesWin()
        {
            hintButton.GetComponent<Scene9Hint>().HideArrow();
            hintButton.GetComponent<Scene9Hint>().HintSubnumber = 5;
            hintButton.SetActive(false);
        }
    
        public void MatchesReact()
        {
            hintButton.GetComponent<Scene9Hint>().HideArrow();
            hintButton.GetComponent<Scene9Hint>().HintSubnumber = 4;
        }
    
        /// <summary>
        /// In the matches view the button shows at every stage except 5.
        /// </summary>
        public void ToMachesGame()
        {
            hintButton.GetComponent<Scene9Hint>().HideArrow();
    
            if (hintButton.GetComponent<Scene9Hint>().HintSubnumber != 5)
            {
                hintButton.SetActive(true);
            }
            else
            {
                hintButton.SetActive(false);
            }
        }
    
        /// <summary>
        /// Stage 3 is set here and the button is hidden at once.
        /// </summary>
        public void ToOpenBox()
        {
            hintButton.GetComponent<Scene9Hint>().HideArrow();
            hintButton.GetComponent<Scene9Hint>().HintSubnumber = 3;
            hintButton.SetActive(false);
        }
    
        public void OnPianoWin()
        {
            hintButton.GetComponent<Scene9Hint>().HideArrow();
            hintButton.GetComponent<Scene9Hint>().HintSubnumber = 2;
        }
    
        /// <summary>
        /// The button is visible at the piano only while stage 1 asks for the piano hint.
        /// </summary>
        public void ToPiano()
        {
            hintButton.GetComponent<Scene9Hint>().HideArrow();
            if (hintButton.GetComponent<Scene9Hint>().HintSubnumber == 1)
            {
                hintButton.SetActive(true);
            }
            else
            {
                hintButton.SetActive(false);
            }
        }
    
        public void OutOfPiano()
        {
            hintButton.GetComponent<Scene9Hint>().HideArrow();
            hintButton.SetActive(false);
        }
    
        /// <summary>
        /// Moves from stage 0 to 1 only on the first visit; later visits keep the stage and hide
        /// the button.
        /// </summary>
        public void ToRightSide()
        {
            hintButton.GetComponent<Scene9Hint>().HideArrow();
            if (hintButton.GetComponent<Scene9Hint>().HintSubnumber == 0)
            {
                hintButton.GetComponent<Scene9Hint>().HintSubnumber = 1;
            }
            hintButton.SetActive(false);
        }
    
        /// <summary>
        /// Index 1 and index 7 both lead here. The button shows only at stage 0 or 2, the stages
        /// whose hints point to this side.
        /// </summary>
        public void ToLeftSide()
        {
            hintButton.GetComponent<Scene9Hint>().HideArrow();
            if (hintButton.GetComponent<Scene9Hint>().HintSubnumber == 0 || hintButton.GetComponent<Scene9Hint>().HintSubnumber == 2)
            {
                hintButton.SetActive(true);
            }
            else
            {
                hintButton.SetActive(false);
            }
        }
    
        /// <summary>
        /// Besides hiding arrows, records in PlayerPrefs when the item "Key6" is picked up.
        /// </summary>
        public void ItemsTaken(string key)
        {
            hintButton.GetComponent<Scene9Hint>().HideArrow();
            if (key == "Key6")
            {
                PlayerPrefs.SetInt("KitchenKeyPicked", 1);
            }
        }
    }
}
