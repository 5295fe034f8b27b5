/*
 * Hides the dolls object when the scene starts.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Scene8ChidrensRoom
{
	public class DisableDollsOnLoad : MonoBehaviour
	{
		public GameObject dolls;

		private void Start()
		{
			dolls.SetActive(false);
		}
	}
}
