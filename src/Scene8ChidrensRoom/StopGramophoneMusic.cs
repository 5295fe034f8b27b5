/*
 * Restores the level background music from the main camera's LevelBackgroundMusic when either
 * click component on this object fires. Each component is hooked only if present, so the object
 * may carry one or both.
 */
using UnityEngine;
using GlobalScripts;

namespace Scene8ChidrensRoom
{
	public class StopGramophoneMusic : MonoBehaviour
	{
		// Use this for initialization
		void Start()
		{
			if (GetComponent<OnColliderClickCheckpointChange>() != null)
			{
				GetComponent<OnColliderClickCheckpointChange>().OnReact += PlayBackgroundMusic;
			}
			if (GetComponent<OnClickSetActiveObjects>() != null)
			{
				GetComponent<OnClickSetActiveObjects>().OnPress += PlayBackgroundMusic;
			}
		}

		public void PlayBackgroundMusic()
		{
			BackgroundMusicController.Instance.PlayMusic(Camera.main.GetComponent<LevelBackgroundMusic>().clip);
		}
	}

}
