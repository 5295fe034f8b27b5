/*
 * Ties ten scene objects to handlers that move the Scene5Hint step forward and show or hide the
 * hint button as the player changes views. changeHintObjects is read by position: 0 and 4 fire on
 * collider checkpoint reactions, 1 to 8 on clicks that switch views, and 9 on the chemical
 * machine's success. The list therefore needs at least ten entries, each carrying the matching
 * component. Item pickups are saved as scene-prefixed "Item1" and "Item2" keys, so the view
 * handlers keep the button hidden after a reload.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using GlobalScripts;

namespace Scene5Lab
{
    public class Scene5HintChangeController : MonoBehaviour
    {
        public List<GameObject> changeHintObjects;
        public GameObject hintButton;

        private int itemCounter;
        private bool item1PickedUp, item2PickedUp;

        void Start()
        {
            // Index order matters: each entry must carry the component named on its line, or
            // GetComponent returns null and the subscription throws.
            changeHintObjects[0].GetComponent<OnColliderClickCheckpointChange>().OnReact += Item0React;
            changeHintObjects[1].GetComponent<OnClickSetActiveObjects>().OnPress += GoToBookshelf;
            changeHintObjects[2].GetComponent<OnClickSetActiveObjects>().OnPress += GoFromBookshelf;
            changeHintObjects[3].GetComponent<OnClickSetActiveObjects>().OnPress += GoFromBookshelf;
            changeHintObjects[4].GetComponent<OnColliderClickCheckpointChange>().OnReact += Item1PickUp;
            changeHintObjects[5].GetComponent<OnClickSetActiveObjects>().OnPress += GoToMixer;
            changeHintObjects[6].GetComponent<OnClickSetActiveObjects>().OnPress += GoToBookshelf;
            changeHintObjects[7].GetComponent<OnClickSetActiveObjects>().OnPress += GoToBook;
            changeHintObjects[8].GetComponent<OnClickSetActiveObjects>().OnPress += GoToBookshelf;
            changeHintObjects[9].GetComponent<ChemicalMachine>().OnSuccess += Item2PickUp;

            // PlayerPrefs.GetInt returns 0 for a key never written, so a first visit starts with
            // both flags false.
            item1PickedUp = Convert.ToBoolean(PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Item1"));
            item2PickedUp = Convert.ToBoolean(PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Item2"));
            
            // Setting these shared delegates to null drops any handler still attached, so opening
            // or closing the hint runs nothing from earlier.
            AdditionalUIItemsController.Instance.OnHintOpen = null;

            AdditionalUIItemsController.Instance.OnHintClose = null;
            
            // Nothing is subscribed after clearing, so adding an item to the inventory never
            // changes the hint in this scene.
            SimpleQuest.Instance.Inventory.onItemAddedHintChange = null;
            

            // Any saved step other than 0 starts with the button hidden. It reappears only when a
            // view handler below turns it on.
            if (hintButton.GetComponent<Scene5Hint>().HintSubnumber != 0)
            {
                hintButton.SetActive(false);
            }

        }

        /// <summary>
        /// The arrows are switched off directly rather than through HideArrow, so the hint's timer
        /// keeps running until it reaches 3 seconds. That is harmless, because it only switches the
        /// arrows off again.
        /// </summary>
        public void Item0React()
        {
            hintButton.GetComponent<Scene5Hint>().arrowsParent.SetActive(false);
            hintButton.GetComponent<Scene5Hint>().HintSubnumber = 1;
            hintButton.SetActive(false);
        }
        
        public void Item1PickUp()
        {
            // Clears the inventory delegate again, so nothing attached elsewhere can react to this
            // pickup.
            SimpleQuest.Instance.Inventory.onItemAddedHintChange = null;
                    
            hintButton.GetComponent<Scene5Hint>().arrowsParent.SetActive(false);   
            hintButton.GetComponent<Scene5Hint>().HintSubnumber = 2;
            item1PickedUp = true;
            PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Item1", 1);
            
            hintButton.SetActive(false);
        }
        
        public void Item2PickUp()
        {
            hintButton.GetComponent<Scene5Hint>().arrowsParent.SetActive(false);   
            // Step 4 has no case in ShowHint, so from here a press would show nothing. The view
            // handlers also keep the button hidden because item2PickedUp is true.
            hintButton.GetComponent<Scene5Hint>().HintSubnumber = 4;
            item2PickedUp = true;
            PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Item2", 1);
                    
            hintButton.SetActive(false);
        }

        public void GoToBookshelf()
        {
            hintButton.GetComponent<Scene5Hint>().HideArrow();
            // Example: entering the bookshelf with neither item picked shows the button at step 1.
            // Once item 1 is picked, the button stays hidden here even though item 2 is still
            // missing.
            if (!item1PickedUp && !item2PickedUp)
            {
                hintButton.SetActive(true);
                hintButton.GetComponent<Scene5Hint>().HintSubnumber = 1;
            }
            else
            {
                hintButton.SetActive(false);
            }
        }
        /// <summary>
        /// Leaving the bookshelf always hides the button and changes no step. The next view handler
        /// decides what shows.
        /// </summary>
        public void GoFromBookshelf()
        {
            hintButton.GetComponent<Scene5Hint>().HideArrow();
            hintButton.SetActive(false);
        }
        
        public void GoToMixer()
        {
            hintButton.GetComponent<Scene5Hint>().HideArrow();
            // The mixer shows step 2, a spoken phrase, until item 2 is done.
            if(!item2PickedUp)
            {
                hintButton.SetActive(true);
                hintButton.GetComponent<Scene5Hint>().HintSubnumber = 2;
            }
            else
            {
                hintButton.SetActive(false);
            }
        }
        public void GoToBook()
        {
            hintButton.GetComponent<Scene5Hint>().HideArrow();
            // The book view uses step 3, which plays the book colors animation.
            if(!item2PickedUp)
            {
                hintButton.SetActive(true);
                hintButton.GetComponent<Scene5Hint>().HintSubnumber = 3;
            }
            else
            {
                hintButton.SetActive(false);
            }
        }
    }
}
