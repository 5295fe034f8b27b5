/*
 * Drives one finger hole of a rotary dial. Dragging the hole turns the parent dial to follow the
 * pointer. The hole snaps back when the drag ends, when the dial reaches its stop, or when the
 * pointer is over ExternalCircle or InternalCircle. Every release sets numberEntered on the
 * parent's TelephoneCircleMover and plays the parent's sound.
 */
using UnityEngine;

namespace Scene13Cell
{
    public class NumberCilrcle : MonoBehaviour
    {
        private bool active;
        private Vector3 startPosition;
        private Vector3 startRotation;
        private Vector3 startLocalPos;

        public int number;

        private void Start()
        {
            // This is the world offset from the dial's centre with z dropped, and it serves as the
            // reference direction for the drag angle.
            startPosition = transform.position - transform.parent.position;
            startPosition = startPosition - new Vector3(0, 0, startPosition.z);
            startLocalPos = transform.localPosition;
            // Calling OnMouseUp here resets the hole and its collider, and it also sets
            // numberEntered and plays the sound once at start.
            OnMouseUp();
        }

        private void Update()
        {
            if(active)
            {
                Vector3 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                transform.position = new Vector3(mouse.x, mouse.y, 0);
                // Clockwise drags give negative angles. With the dial starting at 0, a 90-degree
                // clockwise drag gives -90 and the dial reads 270. At 340 degrees clockwise the
                // angle wraps to +20.
                float angle = Vector3.SignedAngle(startPosition, transform.position-transform.parent.position, Vector3.forward);
                // While the dial sits below 10 degrees, a counterclockwise (positive) drag holds
                // it at its start rotation.
                if (transform.parent.localRotation.eulerAngles.z + angle > 0 &&
                    transform.parent.localRotation.eulerAngles.z < 10)
                {
                    transform.parent.localRotation = Quaternion.Euler(startRotation.x, startRotation.y, startRotation.z);
                }
                else
                {
                    transform.parent.localRotation = Quaternion.Euler(startRotation.x, startRotation.y, startRotation.z + angle);
                }

                // The band from 10 to 30 degrees acts as the stop, which is reached after about
                // 330 to 350 degrees of clockwise travel.
                if (transform.parent.localRotation.eulerAngles.z > 10 &&
                    transform.parent.localRotation.eulerAngles.z < 30)
                {
                    OnMouseUp();
                }

                Vector2 mousePos2D = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // A ray with zero direction finds the collider under the pointer.
                Vector2 rayCastDir = Vector2.zero;
                RaycastHit2D hit = Physics2D.Raycast(mousePos2D, rayCastDir);
                if (hit.collider != null)
                {
                    if (hit.collider.gameObject.name == "ExternalCircle" ||
                        hit.collider.gameObject.name == "InternalCircle")
                    {
                        OnMouseUp();
                    }
                }
            }
        }

        void OnMouseDown()
        {
            startRotation = transform.parent.localRotation.eulerAngles;
            // The hole's own collider is off while it is dragged, so the raycast in Update does
            // not find the hole under the pointer.
            GetComponent<CircleCollider2D>().enabled = false;
            active = true;
        }

        void OnMouseUp()
        {
            GetComponent<CircleCollider2D>().enabled = true;
            transform.localPosition = startLocalPos;
            transform.parent.GetComponent<TelephoneCircleMover>().numberEntered = true;
            transform.parent.GetComponent<AudioSource>().Play();
            active = false;
        }
    }
}
