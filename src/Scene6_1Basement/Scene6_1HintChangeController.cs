/*
 * Tracks two goals in the second basement view: picking up the amulet (Item1) and hitting the
 * picture (Item2), both saved with a scene prefix. The hint step is 1 after either goal, and 2
 * with the button hidden after both. Example: hit the picture first and the step becomes 1; take
 * the amulet next and the step becomes 2 and the button hides. Clicks on changeHintObjects[0] and
 * [1] show and hide the button while goals remain.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using GlobalScripts;

namespace Scene6_1Basement
{
    public class Scene6_1HintChangeController : MonoBehaviour
    {
        public List<GameObject> changeHintObjects;
        public GameObject hintButton;

        private int itemCounter;
        private bool item1PickedUp, item2PickedUp;

        // Start is called before the first frame update
        void Start()
        {
            changeHintObjects[0].GetComponent<OnClickSetActiveObjects>().OnPress += ShowHintButton;
            changeHintObjects[1].GetComponent<OnClickSetActiveObjects>().OnPress += HideHintButton;
            changeHintObjects[2].GetComponent<OnReactWithItemCheckpointChange>().OnReact += HitPicture;
            

            // Step 2 or more means both goals were reached earlier, so the button starts hidden.
            if (hintButton.GetComponent<Scene6_1Hint>().HintSubnumber >= 2)
            {
                hintButton.SetActive(false);
            }

            item1PickedUp = Convert.ToBoolean(PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Item1"));
            item2PickedUp = Convert.ToBoolean(PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Item2"));
            
            // Checked separately from the step, so saved item flags also hide the button if the
            // step key is lower.
            if (item1PickedUp && item2PickedUp)
            {
                hintButton.SetActive(false);
            }
            
            // Clearing the shared delegates leaves only ItemsTaken on the inventory callback.
            AdditionalUIItemsController.Instance.OnHintOpen = null;

            AdditionalUIItemsController.Instance.OnHintClose = null;
            
            SimpleQuest.Instance.Inventory.onItemAddedHintChange = null;
            SimpleQuest.Instance.Inventory.onItemAddedHintChange += ItemsTaken;
        }

        public void ShowHintButton()
        {
            // Shows the button unless both goals are done. In that case it forces the button
            // hidden.
            if (!(item1PickedUp && item2PickedUp))
            {
                hintButton.SetActive(true);
            }
            else
            {
                hintButton.SetActive(false);
            }
        }
        
        public void HideHintButton()
        {
            hintButton.SetActive(false);
        }


        /// <summary>
        /// Runs on the picture's item reaction. The step depends only on whether the amulet is
        /// already held.
        /// </summary>
        public void HitPicture()
        {
            hintButton.GetComponent<Scene6_1Hint>().HideArrow();
            item2PickedUp = true;
            PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Item2", 1);
            if (!item1PickedUp)
            {
                hintButton.GetComponent<Scene6_1Hint>().HintSubnumber = 1;
            }
            else
            {
                hintButton.GetComponent<Scene6_1Hint>().HintSubnumber = 2;
                hintButton.SetActive(false);
            }
        }

        public void ItemsTaken(string key)
        {
            hintButton.GetComponent<Scene6_1Hint>().HideArrow();
            // Only the "Amulet" key changes state. Other items just hide the arrows.
            if (key == "Amulet")
            {
                item1PickedUp = true;
                PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Item1", 1);
                if (!item2PickedUp)
                {
                    hintButton.GetComponent<Scene6_1Hint>().HintSubnumber = 1;
                }
                else
                {
                    hintButton.GetComponent<Scene6_1Hint>().HintSubnumber = 2;
                    hintButton.SetActive(false);
                }
                
            }
        }
    }
}
