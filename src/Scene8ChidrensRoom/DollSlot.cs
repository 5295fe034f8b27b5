/*
 * Slot that holds one doll as its first child. It reports whether that doll's key matches its own
 * and moves between the zoomed and normal layouts.
 */
using UnityEngine;

namespace Scene8ChidrensRoom
{
    public class DollSlot : MonoBehaviour
    {
        public string dollKey;
		public GameObject positionZoomIn;
		public GameObject positionZoomOut;
		
		public bool IsCorrectDollInSlot()
		{
            // Compares against the first DollDragController found under this slot.
            return dollKey.Equals(GetComponentInChildren<DollDragController>().dollKey);
		}

		public void DollsZoomIn()
		{
			transform.position = positionZoomIn.transform.position;
			transform.GetChild(0).GetComponent<DraggableCollider>().startPosition = positionZoomIn.transform.position;
			// The scale is 1.7 when zoomed and 1 otherwise. The child's drag start position moves
			// with the slot so it matches the new spot.
			transform.localScale = Vector3.one*1.7f;
		}

		public void DollsZoomOut()
		{
			transform.position = positionZoomOut.transform.position;
			transform.GetChild(0).GetComponent<DraggableCollider>().startPosition = positionZoomOut.transform.position;
			transform.localScale = Vector3.one;
		}
	}
}
