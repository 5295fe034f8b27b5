/*
 * Advances the bathroom hint step. A pickup of any of the first three watched objects hides the
 * arrows and is counted in PlayerPrefs under a scene-name key, so the count survives reloads. The
 * first two pickups raise the count to 2, and any further pickup sets the hint to step 1. Adding
 * Gloves or ToiletKey to the inventory sets steps 2 and 3.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Scene3Bathroom
{
    public class Scene3HintChangeController : MonoBehaviour
    {
        public List<GameObject> changeHintObjects;
        public GameObject hintButton;
        private int itemCounter;
        // Start is called before the first frame update
        void Start()
        {
            changeHintObjects[0].GetComponent<OnColliderClickCheckpointChange>().OnReact += ItemPicked;
            changeHintObjects[1].GetComponent<OnColliderClickCheckpointChange>().OnReact += ItemPicked;
            changeHintObjects[2].GetComponent<OnColliderClickCheckpointChange>().OnReact += ItemPicked;
            itemCounter = PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "TtemsCount");
            // Clearing first drops earlier subscribers, so ItemsCombined is the only handler for
            // added items.
            SimpleQuest.Instance.Inventory.onItemAddedHintChange = null;
            SimpleQuest.Instance.Inventory.onItemAddedHintChange += ItemsCombined;
        }
        public void ItemPicked()
        {
            hintButton.GetComponent<Scene3Hint>().arrowsParent.SetActive(false);
            // With the stored count at 2, a third pickup sets step 1 instead of counting further.
            if (itemCounter >= 2)
            {
                hintButton.GetComponent<Scene3Hint>().HintSubnumber = 1;
            }
            else
            {
                itemCounter++;
                PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "TtemsCount", itemCounter);
            }
        }
        public void Item4Picked()
        {
            hintButton.GetComponent<Scene3Hint>().arrowsParent.SetActive(false);
            hintButton.GetComponent<Scene3Hint>().HintSubnumber = 2;
        }
        public void ItemsCombined(string key)
        {
            if (key == "Gloves")
            {
                hintButton.GetComponent<Scene3Hint>().HintSubnumber = 2;
            }
            if (key == "ToiletKey")
            {
                hintButton.GetComponent<Scene3Hint>().HintSubnumber = 3;
            }
        }
    }
}
