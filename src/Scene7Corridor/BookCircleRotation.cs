/*
 * Each click turns this circle 90 degrees about z, at 2 degrees per frame, playing its AudioSource
 * during the turn. circleCurrentRotCode counts quarter turns from 0 to 3 and indexes
 * circleNumbers, so circleNumbers needs four entries. Clicks during a turn are ignored while
 * coroutineLink is set.
 */
using System.Collections;
using UnityEngine;

namespace Scene7Corridor
{
    public class BookCircleRotation : MonoBehaviour
    {
        private Vector3 currentRotation;
        private Vector3 targetRotation;
        private Coroutine coroutineLink;

        public int[] circleNumbers;
        [HideInInspector]
        public int circleCurrentRotCode;

        public void RotateCircle()
        {
            // A non-null coroutineLink means a turn is running, so the click is dropped rather
            // than queued.
            if (coroutineLink == null)
            {
                currentRotation = transform.rotation.eulerAngles;
                targetRotation = currentRotation + new Vector3(0, 0, 90);
                
                coroutineLink = StartCoroutine(RotateProcess());
            }
        }

        private IEnumerator RotateProcess()
        {
            GetComponent<AudioSource>().Play();
            while (transform.rotation.eulerAngles != targetRotation)
            {
                transform.rotation =
                    Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(targetRotation), 2);
                // eulerAngles reports z in the range 0 to 360, so a target of 270 + 90 = 360 is
                // wrapped to 0 for the comparison above to match.
                if (targetRotation.z >= 360)
                {
                    targetRotation -= new Vector3(0, 0, 360);
                }
                yield return null;
            }
            coroutineLink = null;
            GetComponent<AudioSource>().Stop();
            // Counts the finished quarter turn: 3 becomes 0 after the fourth turn, in step with
            // the full circle.
            circleCurrentRotCode++;
            if (circleCurrentRotCode > 3)
            {
                circleCurrentRotCode = 0;
            }
        }

        private void OnMouseDown()
        {
            RotateCircle();
        }

        public int GetCurrentCircleNumber()
        {
            return circleNumbers[circleCurrentRotCode];
        }

    }
}
