/*
 * Counts each time a collider named ArmatureCutPoint enters this trigger and plays a sound each
 * time. When the count reaches targetCounter it fires onWin, advances handsFreeCheckpoint, stops
 * counting and runs FreeHands.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Scene13Cell
{
    public class HandsGameLogicController : MonoBehaviour
    {
        private int counter;
        public int targetCounter;
        private bool blockCollision;

        public Sprite tiedHandsSprite;
        public Sprite freeHandsSprite;

        public GameObject handsFreeCheckpoint;

        public System.Action onWin;

        private void OnTriggerEnter2D(Collider2D other)
        {
            if(!blockCollision && other.gameObject.name == "ArmatureCutPoint")
            {
                counter++;
                GetComponent<AudioSource>().Play();
                // With targetCounter at 5 the fifth entry wins, and a value of 0 or less wins on
                // the first entry.
                if(counter >= targetCounter)
                {
                    onWin();
                    handsFreeCheckpoint.GetComponent<LocalSceneCheckpointChangeObject>().ChangeChekpoint();
                    blockCollision = true;
                    StartCoroutine(FreeHands());
                }
            }
        }

        /// <summary>
        /// Shows the freed hands, waits 2 s, plays the animation, then waits 1 s more and advances
        /// this object's own checkpoint.
        /// </summary>
        IEnumerator FreeHands()
        {
            GetComponent<SpriteRenderer>().sprite = freeHandsSprite;
            yield return new WaitForSeconds(2f);
            GetComponent<Animation>().Play();
            yield return new WaitForSeconds(1f);
            GetComponent<LocalSceneCheckpointChangeObject>().ChangeChekpoint();
        }
    }
}
