/*
 * On click, re-runs ScreenResizer.Awake on the dolls screen and passes this object to
 * ChangeDollsPosition. That method zooms in or out depending on whether this is its to or from
 * object.
 */
using UnityEngine;

namespace Scene8ChidrensRoom
{
	public class ToGameInfoSender : MonoBehaviour
	{
		[SerializeField]
		private GameObject dollsGameController;
		[SerializeField]
		private GameObject dollsScreen;
		// Use this for initialization
		void Start()
		{
			GetComponent<OnClickSetActiveObjects>().OnPress += SendInfo;
		}

		public void SendInfo()
		{
            dollsScreen.GetComponent<ScreenResizer>().Awake();
            dollsGameController.GetComponent<DollsMinigame>().ChangeDollsPosition(gameObject);
		}
	}
}
