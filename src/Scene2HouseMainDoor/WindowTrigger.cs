/*
 * Plays the window animation on click and, once it stops, changes the scene checkpoint through
 * LocalSceneCheckpointChangeObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Scene2HouseMainDoor
{
    public class WindowTrigger : MonoBehaviour
    {
        public void OnMouseDown()
        {
            GetComponent<Animation>().Play();
            // Each click starts its own wait, so every click made while the clip plays leads to
            // its own checkpoint change.
            StartCoroutine(AnimProcess());
        }

        IEnumerator AnimProcess()
        {
            while (GetComponent<Animation>().isPlaying)
            {
                yield return null;
            }

            GetComponent<LocalSceneCheckpointChangeObject>().ChangeChekpoint();
        }
    }
}
