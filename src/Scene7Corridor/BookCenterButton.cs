/*
 * Raises onPress when its collider is clicked. onPress is invoked without a null check, so it
 * needs a subscriber first.
 */
using UnityEngine;

namespace Scene7Corridor
{
    public class BookCenterButton : MonoBehaviour
    {
        public delegate void VoidDelegate();

        public VoidDelegate onPress;

        private void OnMouseDown()
        {
            onPress();
        }
    }
}
