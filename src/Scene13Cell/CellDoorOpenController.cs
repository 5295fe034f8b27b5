/*
 * Plays the cell door opening as a fixed timeline of objects being switched on and off, about one
 * step per second, and ends by loading the next scene through actions[10].
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Scene13Cell
{
    public class CellDoorOpenController : MonoBehaviour
    {
        public GameObject openDoor;
        public List<GameObject> actions;
        
        private GameObject savedAction;
        // Start is called before the first frame update
        void Start()
        {
            StartCoroutine(OpenProcess());
        }

        /// <summary>
        /// actions needs at least 11 entries. At 1 s entry 0 turns on, and at 2 s entry 1. At 3 s
        /// entries 2 and 6 to 8 turn on and 9 turns off. At 4 s entry 1 turns off and 3 and 5 turn
        /// on. At 5 s entry 3 turns off, 4 turns on and 5 animates, and at 5.25 s the scene loads.
        /// </summary>
        IEnumerator OpenProcess()
        {
            yield return new WaitForSeconds(1f);
            actions[0].SetActive(true);
            yield return new WaitForSeconds(1f);
            actions[1].SetActive(true);

            yield return new WaitForSeconds(1f);
            actions[2].SetActive(true);
            actions[6].SetActive(true);
            actions[7].SetActive(true);
            actions[8].SetActive(true);
            actions[9].SetActive(false);
            yield return new WaitForSeconds(1f);
            actions[1].SetActive(false);
            actions[3].SetActive(true);
            actions[5].SetActive(true);

            yield return new WaitForSeconds(1f);

            actions[3].SetActive(false);
            actions[4].SetActive(true);
            actions[5].GetComponent<Animation>().Play();

            yield return new WaitForSeconds(0.25f);
            actions[10].GetComponent<SceneLoadByName>().Load();
        }
    }
}
