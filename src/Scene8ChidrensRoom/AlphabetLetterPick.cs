/*
 * On click, spawns the parent counter's smoke prefab under this letter and sets it to self-remove
 * with DestroyAfterTime.Init(1). It then reports this letter to the parent's
 * AlphabetDoorClickCounter.
 */
using UnityEngine;
using GlobalScripts;

namespace Scene8ChidrensRoom
{
    public class AlphabetLetterPick : MonoBehaviour
    {
		public char letter;

		private void OnMouseDown()
		{
			GameObject temp = Instantiate(transform.parent.GetComponent<AlphabetDoorClickCounter>().smokeParticles, transform);
			temp.AddComponent<DestroyAfterTime>();
			temp.GetComponent<DestroyAfterTime>().Init(1);
			transform.parent.GetComponent<AlphabetDoorClickCounter>().AddClick(letter);
		}
	}
}
