/*
 * Tracks the second scene's hint stage from the player's progress and writes it to PlayerPrefs and
 * to Scene2Hint.hintSubnumber. Baluster alone gives stage 0, key alone 1, both 2, a "Crowbar"
 * added to the inventory 3, and entering the bath through the third change object 4. Pickup flags
 * are saved per scene, so a reload remembers what was already taken.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Scene2HouseMainDoor
{
    public class Scene2HintChangeController : MonoBehaviour
    {
        public List<GameObject> changeHintObjects;

        public GameObject hintButton;

        bool keyPickedUp;

        bool balusterPickedUp;

        void Start()
        {
            changeHintObjects[0].GetComponent<OnColliderClickCheckpointChange>().OnReact += KeyPickedUp;
            // The baluster counts as taken when its BulkEventTrigger starts animating, not when
            // the animation ends.
            changeHintObjects[1].GetComponent<BulkEventTrigger>().onStartAnim += BalusterPickedUp;

            // Only the subscription on the next line is conditional. At stage 4 the button is
            // hidden and ToBathWent is not attached.
            if(PlayerPrefs.GetInt(SceneManager.GetActiveScene().name +"Hint") != 4)
            changeHintObjects[2].GetComponent<OnColliderClickLoadScene>().OnReact += ToBathWent;
            else
            {
                hintButton.SetActive(false);
            }

            keyPickedUp = System.Convert.ToBoolean(PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Key"));
            balusterPickedUp = System.Convert.ToBoolean(PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Baluster"));

            // Clearing the delegate first leaves KeyBalusterCombined as its only handler.
            SimpleQuest.Instance.Inventory.onItemAddedHintChange = null;
            SimpleQuest.Instance.Inventory.onItemAddedHintChange += KeyBalusterCombined;
        }

        public void KeyPickedUp()
        {
            // For example, if the baluster was already taken and the key is clicked now, the stage
            // becomes 2, so Scene2Hint says a phrase.
            if (balusterPickedUp)
            {
                PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Hint", 2);
            }
            else
            {
                PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Hint", 1);
            }

           

            keyPickedUp = true;

            hintButton.GetComponent<Scene2Hint>().arrow.SetActive(false);
            hintButton.GetComponent<Scene2Hint>().hintSubnumber = 
                PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Hint");
            PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Key", 1);
        }

        public void BalusterPickedUp()
        {
            if (keyPickedUp)
            {
                PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Hint", 2);
            }
            else
            {
                PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Hint", 0);
            }


            balusterPickedUp = true;

            hintButton.GetComponent<Scene2Hint>().arrow.SetActive(false);
            hintButton.GetComponent<Scene2Hint>().hintSubnumber =
                PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Hint");
            PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Baluster", 1);
        }

        public void KeyBalusterCombined(string key)
        {
            // "Crowbar" is the only item that changes the stage; other added items are ignored.
            if(key == "Crowbar")
            {
                PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Hint", 3);
                hintButton.GetComponent<Scene2Hint>().hintSubnumber =
                PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Hint");
            }
        }

        public void ToBathWent()
        {
            hintButton.GetComponent<Scene2Hint>().arrow.SetActive(false);
            // Only PlayerPrefs is updated here, so Scene2Hint keeps its current stage until the
            // scene loads again and reads 4.
            PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Hint", 4);
        }
    }
}
