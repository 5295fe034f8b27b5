/*
 * Moves Scene6Hint's step forward from three inventory pickups, keyed "Meat", "Fork" and "Hammer",
 * and from a reaction on changeHintObjects[0]. Pickup flags are saved as scene-prefixed Item1 to
 * Item3 keys, and Start restores them. Before the hammer is taken the step is 1. After the hammer
 * the step is 2 while meat or fork is missing. Once all three are taken the button is hidden.
 * Example: hammer first gives step 2; then meat still gives 2 because the fork is missing; then
 * fork hides the button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using GlobalScripts;

namespace Scene6Basement
{
    //0 - poison, 1 - meat and drawers, 2 - drawers, 3 - door
    public class Scene6HintChangeController : MonoBehaviour
    {
        public List<GameObject> changeHintObjects;
        public GameObject hintButton;

        private int itemCounter;
        private bool item1PickedUp, item2PickedUp, item3PickedUp;

        void Start()
        {
            // Only the first list entry is used here. Its reaction ends the poison stage.
            changeHintObjects[0].GetComponent<OnReactWithItemCheckpointChange>().OnReact += Item0React;
            
            // A saved step other than 0 hides the button at load. This relies on Scene6Hint.Start
            // having filled its field first, because the getter returns the field.
            if (hintButton.GetComponent<Scene6Hint>().HintSubnumber != 0)
            {
                hintButton.SetActive(false);
            }
            
            item1PickedUp = Convert.ToBoolean(PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Item1"));
            item2PickedUp = Convert.ToBoolean(PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Item2"));
            item3PickedUp = Convert.ToBoolean(PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Item3"));
            
            // All three flags set means nothing is left to hint, so the button stays hidden
            // whatever the step.
            if (item1PickedUp && item2PickedUp && item3PickedUp)
            {
                hintButton.SetActive(false);
            }
            
            // Clearing before adding leaves ItemsTaken as the only inventory callback.
            SimpleQuest.Instance.Inventory.onItemAddedHintChange = null;
            SimpleQuest.Instance.Inventory.onItemAddedHintChange += ItemsTaken;
        }

        public void Item0React()
        {
            hintButton.GetComponent<Scene6Hint>().HideArrow();

            // Drops the ads dialog callbacks that WildGuyController.Start attached. After this
            // reaction, opening the dialog no longer pauses the wild guy.
            AdsDialogWindow.Instance.onDialogOpen = null;
            AdsDialogWindow.Instance.onDialogClose = null;
            hintButton.GetComponent<Scene6Hint>().HintSubnumber = 1;
        }
        
        public void ItemsTaken(string key)
        {
            hintButton.GetComponent<Scene6Hint>().HideArrow();
            // A key matching none of the three names only hides the arrows and changes no state.
            if (key == "Meat")
            {
                item1PickedUp = true;
                PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Item1", 1);
                if (!item3PickedUp)
                {
                    // Without the hammer the step stays 1, whatever else is held.
                    hintButton.GetComponent<Scene6Hint>().HintSubnumber = 1;
                }
                else if (!item2PickedUp)
                {
                    hintButton.GetComponent<Scene6Hint>().HintSubnumber = 2;
                }
                else
                {
                    hintButton.SetActive(false);
                }
            }
            
            if (key == "Fork")
            {
                item2PickedUp = true;
                PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Item2", 1);
                if (!item3PickedUp)
                {
                    hintButton.GetComponent<Scene6Hint>().HintSubnumber = 1;
                }
                else if (!item1PickedUp)
                {
                    hintButton.GetComponent<Scene6Hint>().HintSubnumber = 2;
                }
                else
                {
                    hintButton.SetActive(false);
                }
                // This flag has no scene prefix, so it is shared across scenes rather than kept
                // per scene like Item2.
                PlayerPrefs.SetInt("ForkPicked", 1);
            }
            
            if (key == "Hammer")
            {
                item3PickedUp = true;
                PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Item3", 1);
                // Taking the hammer last, with meat and fork already held, hides the button.
                // Otherwise the step moves to 2.
                if (!item1PickedUp || !item2PickedUp)
                {
                    hintButton.GetComponent<Scene6Hint>().HintSubnumber = 2;
                }
                else
                {
                    hintButton.SetActive(false);
                }
            }
        }
    }
}
