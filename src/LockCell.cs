/*
 * Turns one number wheel of the combination lock. In STOP it shows the current number for stopTime
 * seconds, then moves to MOVE with a blurred sprite for moveTime seconds, advances the number and
 * returns to STOP. A click during STOP locks the shown number, a click on a locked cell restarts
 * the cycle, and clicks while moving are ignored.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class LockCell : MonoBehaviour
{
	[SerializeField]
	private Sprite freeCell;
	[SerializeField]
	private Sprite lockCell;
	[SerializeField]
	private Sprite blurCell;
	[SerializeField]
	private List<Sprite> numbers;
	[SerializeField]
	private SpriteRenderer imgCell;
	[SerializeField]
	private SpriteRenderer imgNum;

	[SerializeField]
	private float stopTime = 1f;
	private float stopTimer;

	public LockCellState CurrentState { get; private set; }

	[SerializeField]
	private float moveTime = 0.5f;
    private float moveTimer;

	public int CurrentNumber { get; private set; }
    /// <summary>
    /// The sprite index is zero-based while the code is one-based: index 2 reads as code 3.
    /// </summary>
    public int CurrentCodeNumber { get { return CurrentNumber + 1; } }

    private void Awake()
	{
		Unlock();
	}

	void Update()
	{
		switch (CurrentState)
		{
			case LockCellState.LOCK:
				break;
			case LockCellState.STOP:
				if (stopTimer > stopTime)
				{
					stopTimer = 0;
					CurrentState = LockCellState.MOVE;
					imgCell.sprite = blurCell;
					imgNum.enabled = false;
					moveTimer = 0;
				}
				else
				{
					stopTimer += Time.deltaTime;
				}
				break;
			case LockCellState.MOVE:
				if (moveTimer > moveTime)
				{
					CurrentNumber++;
					// Wraps to the first sprite after the last one; with 10 sprites, index 9 goes
					// to 0.
					if (CurrentNumber >= numbers.Count)
					{
						CurrentNumber = 0;
					}
					Unlock();
				}
				else
				{
					moveTimer += Time.deltaTime;
				}
				break;
		}
	}

	void OnMouseDown()
	{
		switch (CurrentState)
		{
			case LockCellState.LOCK:
				Unlock();
				break;
			case LockCellState.STOP:
				Lock();
				break;
			case LockCellState.MOVE:
				break;
		}
	}

	void Lock()
	{
		CurrentState = LockCellState.LOCK;
		imgCell.sprite = lockCell;
		imgNum.sprite = numbers[CurrentNumber];
		imgNum.enabled = true;
	}

	void Unlock()
	{
		CurrentState = LockCellState.STOP;
		stopTimer = 0;
		imgNum.sprite = numbers[CurrentNumber];
		imgNum.enabled = true;
		imgCell.sprite = freeCell;
    }
}
