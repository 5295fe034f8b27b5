/*
 * On start, removes the OnClickSetActiveObjects component from goToLeftSide, so that object stops
 * responding through it.
 */
using UnityEngine;
using GlobalScripts;

namespace Scene8ChidrensRoom
{
	public class AfterDollsSolveCorrector : MonoBehaviour
	{
		[SerializeField]
		private GameObject goToLeftSide;
		// Use this for initialization
		void Start()
		{
			Destroy(goToLeftSide.GetComponent<OnClickSetActiveObjects>());
		}
	}
}
