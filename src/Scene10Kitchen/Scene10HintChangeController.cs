/*
 * Decides which hint the scene's hint button offers, based on which side of the room is shown and
 * which of three items have been picked up. Pick-up flags come from PlayerPrefs keys made of the
 * active scene name plus Item1 to Item3, and ItemsTaken writes them back when the inventory
 * reports an added item. The left side offers hint 0 until the first two items are taken, and the
 * right side offers hint 1 until the third is taken. Start replaces any earlier handlers on the
 * shared hint and inventory delegates with this scene's own.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using GlobalScripts;

namespace Scene10Kitchen
{
    public class Scene10HintChangeController : MonoBehaviour
    {
        public List<GameObject> changeHintObjects;

        public GameObject hintButton;

        private int itemCounter;

        private bool item1PickedUp;

        private bool item2PickedUp;

        private bool item3PickedUp;

        private void Start()
        {
            // Element 0 switches to the right side and element 1 to the left, so the list needs at
            // least two entries that carry OnClickSetActiveObjects.
            changeHintObjects[0].GetComponent<OnClickSetActiveObjects>().OnPress += ToRightSide;
            changeHintObjects[1].GetComponent<OnClickSetActiveObjects>().OnPress += ToLeftSide;

            // Convert.ToBoolean maps 0, the PlayerPrefs default for a missing key, to false and
            // any other value to true.
            item1PickedUp = Convert.ToBoolean(PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Item1"));
            item2PickedUp = Convert.ToBoolean(PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Item2"));
            item3PickedUp = Convert.ToBoolean(PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Item3"));
            
            if (item1PickedUp && item2PickedUp)
            {
                hintButton.SetActive(false);
            }
            else
            {
                hintButton.GetComponent<Scene10Hint>().HintSubnumber = 0;
                hintButton.SetActive(true);
            }

            AdditionalUIItemsController.Instance.OnHintOpen = null;
            AdditionalUIItemsController.Instance.OnHintClose = null;

            // Clearing before adding leaves ItemsTaken as the only handler, even when the scene is
            // loaded again.
            SimpleQuest.Instance.Inventory.onItemAddedHintChange = null;
            SimpleQuest.Instance.Inventory.onItemAddedHintChange += ItemsTaken;

            
        }

        public void ToRightSide()
        {
            hintButton.GetComponent<Scene10Hint>().HideArrow();
            if (!item3PickedUp)
            {
                hintButton.GetComponent<Scene10Hint>().HintSubnumber = 1;
                hintButton.SetActive(true);
            }
            else
            {
                hintButton.SetActive(false);
            }
        }

        public void ToLeftSide()
        {
            hintButton.GetComponent<Scene10Hint>().HideArrow();
            hintButton.GetComponent<Scene10Hint>().HintSubnumber = 0;
            if (item1PickedUp && item2PickedUp)
            {
                hintButton.SetActive(false);
            }
            else
            {
                hintButton.SetActive(true);
            }
        }

        /// <summary>
        /// Keys other than the three item names only hide the arrow.
        /// </summary>
        public void ItemsTaken(string key)
        {
            hintButton.GetComponent<Scene10Hint>().HideArrow();
            if (key == "ScotchTape")
            {
                item1PickedUp = true;
                if (item2PickedUp)
                {
                    hintButton.SetActive(false);
                }
                PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Item1", 1);
                PlayerPrefs.SetInt("ScotchTapePicked", 1);
            }
            if (key == "GardenScissors")
            {
                item2PickedUp = true;
                if (item1PickedUp)
                {
                    hintButton.SetActive(false);
                }
                PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Item2", 1);
            }
            if (key == "MetalStick")
            {
                item3PickedUp = true;
                PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Item3", 1);
                PlayerPrefs.SetInt("MetalStickPicked", 1);
                hintButton.SetActive(false);
            }
        }
    }
}
