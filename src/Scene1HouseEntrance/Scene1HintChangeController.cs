/*
 * Picks the first scene's hint stage from what the player has collected and keeps it both in
 * PlayerPrefs and in Scene1Hint.hintSubnumber. Rope alone gives stage 0, magnet alone 1, both 2,
 * and the "RopeWithMagnet" item 3. Each pickup flag is also saved, so the outcome holds across
 * scene loads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Scene1HouseEntrance
{
    public class Scene1HintChangeController : MonoBehaviour
    {
        public List<GameObject> changeHintObjects;

        public GameObject hintButton;

        bool ropePickedUp;

        bool magnetPickedUp;

        bool magnetAndRopeCombined;

        void Start()
        {
            changeHintObjects[0].GetComponent<OnColliderClickCheckpointChange>().OnReact += RopePickedUp;
            changeHintObjects[1].GetComponent<OnColliderClickCheckpointChange>().OnReact += MagnetPickedUp;

            // Missing keys read as 0, so both flags start false on a first visit.
            magnetPickedUp = System.Convert.ToBoolean(PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Magnet"));
            ropePickedUp = System.Convert.ToBoolean(PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Rope"));

            // Plain assignment replaces any handler already on onItemAddedHintChange.
            SimpleQuest.Instance.Inventory.onItemAddedHintChange = RopeAndMagnedCombined;
        }

        public void RopePickedUp()
        {
            // For example, if the magnet was already taken and the rope is clicked now, the stage
            // becomes 2, so ShowHint says a phrase instead of playing an arrow.
            if (magnetPickedUp)
            {
                PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Hint", 2);
            }
            else
            {
                PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Hint", 0);
            }



            ropePickedUp = true;

            // The arrow is hidden directly, and Scene1Hint's timer is left to run out on its own.
            hintButton.GetComponent<Scene1Hint>().arrow.SetActive(false);
            hintButton.GetComponent<Scene1Hint>().hintSubnumber =
                PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Hint");
            PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Rope", 1);
        }

        public void MagnetPickedUp()
        {
            if (ropePickedUp)
            {
                PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Hint", 2);
            }
            else
            {
                PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Hint", 1);
            }



            magnetPickedUp = true;

            hintButton.GetComponent<Scene1Hint>().arrow.SetActive(false);
            hintButton.GetComponent<Scene1Hint>().hintSubnumber =
                PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Hint");
            PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Magnet", 1);
        }

        public void RopeAndMagnedCombined(string key)
        {
            if (key == "RopeWithMagnet")
            {
                // The stage is written to PlayerPrefs first, then read back, so the field and the
                // saved value match.
                PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Hint", 3);
                hintButton.GetComponent<Scene1Hint>().hintSubnumber =
                PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Hint");
            }
        }
    }
}
