/*
 * Hint button for the children's room whose step is stored per scene in PlayerPrefs. The
 * HintSubnumber getter reads the saved value directly, while ShowHint switches on the cached field
 * filled in Start and by the setter. Steps 0 to 2 and 5 play arrow animations, and step 3 speaks a
 * phrase. Step 4 or any other value shows nothing, and the arrows hide three seconds after they
 * start.
 */
using GlobalScripts;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Scene8ChidrensRoom
{
	public class Scene8Hint : HintButton
	{
		public GameObject arrowsParent;

		private int hintSubnumber = 0;
		private float timer;
		private bool timerActive;

		public int HintSubnumber
		{
			get
			{
				// Reading PlayerPrefs here gives callers the saved step even before Start has
				// filled the field.
				return PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Hint");
			}
			set
			{
				PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Hint", value);
				hintSubnumber = value;
			}
		}

		protected override void Start()
		{
			// base.Start runs the HintButton setup before the step is loaded.
			base.Start();
			hintSubnumber = PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Hint");
		}

		void Update()
		{
			if (timerActive)
			{
				timer += Time.deltaTime;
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
					ShowArrowAnim(arrowsParent.GetComponent<Animation>().GetClip("Scene8Hint1"));
					break;
				case 1:
					ShowArrowAnim(arrowsParent.GetComponent<Animation>().GetClip("Scene8Hint2"));
					break;
				case 2:
					ShowArrowAnim(arrowsParent.GetComponent<Animation>().GetClip("Scene8Hint3"));
					break;
				case 3:
					GlobalSayPhrase.Instance.SayPhrase("Scene8Hint1");
					break;
				case 5:
					ShowArrowAnim(arrowsParent.GetComponent<Animation>().GetClip("Scene8Hint4"));
					break;
				default:
					break;
			}
		}

		void ShowArrowAnim(AnimationClip clip)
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
