/*
 * Checks the three-cell combination lock when OpenButton is pressed. Every LockCell must be locked
 * and show the configured code numbers, 3, 7 and 1 by default. On a match it shows the pressed
 * image, sets the solved checkpoint and triggers the door's scene-load handler with a synthetic
 * pointer event. It then deactivates the lock.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Lock371 : MonoBehaviour
{
	[SerializeField]
	private LockCell firstCell;
	[SerializeField]
	private LockCell secondCell;
	[SerializeField]
	private LockCell thirdCell;

	[SerializeField]
	private GameObject pressImg;
	[SerializeField]
	private GameObject openDoor;

	[SerializeField]
	private int firstNum = 3;
	[SerializeField]
	private int secondNum = 7;
	[SerializeField]
	private int thirdNum = 1;
	[SerializeField]
	private string puzzleSolvedCheckpoint = "BasementOpen";

	private void Awake()
	{
		pressImg.SetActive(false);
	}

	public void OpenPress()
	{
		if (firstCell.CurrentState == LockCellState.LOCK &&
			secondCell.CurrentState == LockCellState.LOCK &&
			thirdCell.CurrentState == LockCellState.LOCK &&
			firstCell.CurrentCodeNumber == firstNum &&
			secondCell.CurrentCodeNumber == secondNum &&
			thirdCell.CurrentCodeNumber == thirdNum)
		{
			pressImg.SetActive(true);
			SimpleQuest.Instance.Checkpoints.SetLocalSceneCheckpoint(puzzleSolvedCheckpoint, true);
			openDoor.GetComponent<OnColliderClickLoadScene>().OnPointerDown(new PointerEventData(EventSystem.current));
			gameObject.SetActive(false);
		}
	}
}
