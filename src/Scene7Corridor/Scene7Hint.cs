/*
 * Hint button that chooses what to show from a step number stored per scene in PlayerPrefs. Some
 * steps play an arrow animation on arrowsParent and others speak a phrase. Awake loads the step
 * and the HintSubnumber setter writes it back. ShowArrowAnim starts a timer that Update uses to
 * hide the arrows after three seconds, and HideArrow lets other scripts cut them short.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GlobalScripts;

namespace Scene7Corridor
{
	public class Scene7Hint : HintButton
	{
		[SerializeField]
		private GameObject arrowsParent;

		private int hintSubnumber = 0;
		private float timer;
		private bool timerActive;

		/// <summary>
		/// The setter saves the step at once under the scene name plus "Hint", so it survives a
		/// reload. The getter returns only the cached field.
		/// </summary>
		public int HintSubnumber
		{
			get
			{
				return hintSubnumber;
			}
			set
			{
				PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Hint", value);
				hintSubnumber = value;
			}
		}

		private void Awake()
		{
			hintSubnumber = PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Hint");
		}

		private void Update()
		{
			if (timerActive)
			{
				timer += Time.deltaTime;
				// At 60 frames per second deltaTime is about 0.0167, so the arrows disappear after
				// roughly 181 frames.
				if (timer > 3)
				{
					timer = 0;
					arrowsParent.SetActive(false);
					timerActive = false;
				}
			}
		}

		protected override void ShowHint()
		{
			switch (hintSubnumber)
			{
				case 0:
					ShowArrowAnim(arrowsParent.GetComponent<Animation>().GetClip("Scene7Hint1"));
					break;
				case 1:
					GlobalSayPhrase.Instance.SayPhrase("Scene7Hint1");
					break;
				case 2:
					ShowArrowAnim(arrowsParent.GetComponent<Animation>().GetClip("Scene7Hint2"));
					break;
				case 3:
					ShowArrowAnim(arrowsParent.GetComponent<Animation>().GetClip("Scene7Hint3"));
					break;
				case 4:
					GlobalSayPhrase.Instance.SayPhrase("Scene7Hint2");
					break;
				case 5:
					GlobalSayPhrase.Instance.SayPhrase("Scene7Hint3");
					break;
				// Steps 6 and above show nothing.
				default:
					break;
			}
		}

		private void ShowArrowAnim(AnimationClip clip)
		{
			timer = 0;
			timerActive = true;
			arrowsParent.SetActive(true);
			arrowsParent.GetComponent<Animation>().clip = clip;
			arrowsParent.GetComponent<Animation>().Play();
		}

		public void HideArrow()
		{
			timer = 0;
			arrowsParent.SetActive(false);
			timerActive = false;
		}
	}
}
