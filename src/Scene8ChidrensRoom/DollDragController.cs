/*
 * Ends a doll drag with a small circle cast under the cursor that finds the slot or doll it was
 * dropped on. The two dolls then swap slots and the minigame rechecks the arrangement.
 */
using UnityEngine;

namespace Scene8ChidrensRoom
{
	public class DollDragController : MonoBehaviour, IBeginColliderDrag, IEndColliderDrag
	{
		public DollSlot dollSlot;
		public string dollKey;

		DollsMinigame game;
		void Awake()
		{
			dollSlot = GetComponentInParent<DollSlot>();
			game = GetComponentInParent<DollsMinigame>();
		}

		public void OnBeginColliderDrag()
		{
			// Stores the position where the drag began on DraggableCollider.
			GetComponent<DraggableCollider>().startPosition = transform.position;
		}

		public void OnEndColliderDrag()
		{			
			RaycastHit2D hit = Physics2D.CircleCast(Camera.main.ScreenToWorldPoint(Input.mousePosition), 0.1f, Vector2.zero);
			if (hit.collider != null)
			{
				DollSlot slotToChange = hit.collider.gameObject.GetComponent<DollSlot>();
				DollDragController dollToChange;
				// Dropping onto a doll resolves to that doll's slot, and dropping onto a slot
				// takes the doll parented under it.
				if (slotToChange == null)
				{
					dollToChange = hit.collider.gameObject.GetComponent<DollDragController>();
					if (dollToChange != null)
					{
						slotToChange = dollToChange.dollSlot;
					}
				}
				else
				{
					dollToChange = slotToChange.GetComponentInChildren<DollDragController>();
				}
				if (dollToChange != null)
				{
					// The other doll takes this doll's old slot and this doll moves into the
					// target slot. Both are reparented so later GetComponentInChildren lookups
					// find them in their new slots.
					dollToChange.dollSlot = dollSlot;
					dollToChange.transform.position = dollToChange.dollSlot.transform.position;
					dollToChange.transform.SetParent(dollToChange.dollSlot.transform);
					dollSlot = slotToChange;
					transform.position = dollSlot.transform.position;
					transform.SetParent(dollSlot.transform);
				}
				// Runs after any hit, even when no swap happened.
				game.CheckDolls();
			}
		}
	}
}
