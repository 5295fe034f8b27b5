/*
 * Opens the alphabet door after needClicks consecutive 'Q' letters, and any other letter resets
 * the count. On opening it fires onOpen, sets the local checkpoint, runs the parent's
 * BlurController and deactivates itself.
 */
using UnityEngine;
using System;
using GlobalScripts;

namespace Scene8ChidrensRoom
{
    public class AlphabetDoorClickCounter : MonoBehaviour
    {
		[SerializeField]
		private int needClicks = 3;
		[SerializeField]
		private string AlphabetDoorCheckpoint = "AlphabetDoorOpen";

		private int clickCounter = 0;
		[SerializeField]
		public GameObject smokeParticles;
        public Action onOpen;

        //Если clickcounter==3 то двери открываются
        public void AddClick(char letter)
		{
			// With needClicks at 3, the sequence Q, Q, A, Q leaves the count at 1.
			if (letter == 'Q')
			{
				clickCounter++;
				if (clickCounter >= needClicks)
				{
					onOpen();
                    SimpleQuest.Instance.Checkpoints.SetLocalSceneCheckpoint(AlphabetDoorCheckpoint, true);
					transform.parent.GetComponent<BlurController>().BlurControll();
					gameObject.SetActive(false);
				}
			}
			else
			{
				clickCounter = 0;
			}

		}
	}
}
