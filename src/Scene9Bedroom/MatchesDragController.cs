/*
 * Drag handler for one match. At drag start it saves its position and tells the game controller
 * two levels up. At drag end, only the object named CorrectMatch dropped on CorrectPosition snaps
 * there and opens the box. The controller is told the drag ended whatever the drop hit.
 */
using UnityEngine;

namespace Scene9Bedroom
{
    public class MatchesDragController : MonoBehaviour, IEndColliderDrag, IBeginColliderDrag
    {
        public Vector3 startPos;

        public void RefreshPosition()
        {
            // A zero startPos means no drag has begun, so there is nothing to restore.
            if (startPos != Vector3.zero)
            {
                transform.position = startPos;
            }
        }

        public void OnBeginColliderDrag()
        {
            startPos = transform.position;
            transform.parent.parent.GetComponent<MatchesGameController>().OnBeginColliderDrag();
        }

        public void OnEndColliderDrag()
        {
            RaycastHit2D hit = Physics2D.CircleCast(Camera.main.ScreenToWorldPoint(Input.mousePosition), 0.1f, Vector2.zero);
            if (hit.collider != null)
            {
                if (gameObject.name == "CorrectMatch" && hit.collider.gameObject.name == "CorrectPosition")
                {
                    transform.parent.parent.GetComponent<MatchesGameController>().OpenBox();
                    gameObject.transform.position = hit.collider.gameObject.transform.position;
                }
            }
            transform.parent.parent.GetComponent<MatchesGameController>().OnEndColliderDrag();
        }
    }
}
