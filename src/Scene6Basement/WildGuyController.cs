/*
 * After a 3-second delay, moves wildGuy through the local position and scale of each way point,
 * one per second, then turns on the dead screen canvas and fades it in. Movement holds whenever
 * blockMovement is true. The ads dialog's open and close callbacks set that flag, and Scene6Hint's
 * poison hint calls the same methods. An empty way point list brings the dead screen right after
 * the delay.
 */
using System.Collections;
using System.Collections.Generic;
using GlobalScripts;
using UnityEngine;

namespace Scene6Basement
{
    public class WildGuyController : MonoBehaviour
    {
        [SerializeField]
        private List<GameObject> wayPoints;
        [SerializeField]
        private GameObject wildGuy;
        [SerializeField]
        private GameObject deadScreenCanvas;
        [SerializeField]
        private UIDeadScreen deadScreen;

        private bool blockMovement;
        
        private void Start()
        {
            // The canvas starts hidden, and only the end of the attack coroutine turns it on.
            deadScreenCanvas.SetActive(false);
            StartCoroutine(WildGuyAttackCoroutine());
            AdsDialogWindow.Instance.onDialogOpen += BlockMovement;
            AdsDialogWindow.Instance.onDialogClose += UnblockMovement;
        }

        public void BlockMovement()
        {
            blockMovement = true;
        }

        public void UnblockMovement()
        {
            blockMovement = false;
        }

        private IEnumerator WildGuyAttackCoroutine()
        {
            // The block is checked only between steps. A block raised during a wait does not
            // shorten that wait; the coroutine holds before the next move.
            yield return new WaitForSeconds(3);
            while (blockMovement)
            {
                yield return null;
            }
            foreach (var point in wayPoints)
            {
                wildGuy.transform.localPosition = point.transform.localPosition;
                wildGuy.transform.localScale = point.transform.localScale;
                yield return new WaitForSeconds(1);

                while (blockMovement)
                {
                    yield return null;
                }
            }

            // Reaching the last way point always brings the dead screen. This class never stops
            // the coroutine early.
            deadScreenCanvas.SetActive(true);
            deadScreen.FadeIn();
        }
    }
}
