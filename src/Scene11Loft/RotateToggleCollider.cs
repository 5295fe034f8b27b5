/*
 * Turns a click on this collider into a one-step turn of the ToggleButton two levels up in the
 * hierarchy, right or left depending on rightRotate, then plays this object's click sound.
 */
using UnityEngine;

namespace Scene11Loft
{
    public class RotateToggleCollider : MonoBehaviour
    {
        public bool rightRotate;

        public void OnMouseDown()
        {
            if (rightRotate)
                transform.parent.parent.GetComponent<ToggleButton>().RotateRight();
            else
                transform.parent.parent.GetComponent<ToggleButton>().RotateLeft();
            GetComponent<AudioSource>().Play();
        }
    }
}
