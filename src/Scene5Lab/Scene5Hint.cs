/*
 * Shows one of four hints chosen by a stored step number: a spoken phrase, an arrow clip that
 * hides itself after about three seconds, or the book colors animation. The step is saved in
 * PlayerPrefs under the active scene's name plus "Hint", so it survives a reload. Start copies the
 * saved step into the field that ShowHint reads. Scene5HintChangeController sets the step and
 * calls HideArrow as the player moves between views.
 */
using GlobalScripts;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Scene5Lab
{
    public class Scene5Hint : HintButton
    {
        //0 - press to chemical paper, 1 go to bookshelf, 2 - color mixer
        public GameObject arrowsParent;
        [SerializeField]
        private GameObject bookColorsAnimation;
        private int hintSubnumber;

        public int HintSubnumber
        {
            // The getter reads PlayerPrefs, not the cached field. Any code that writes the key
            // directly changes what callers see but not what ShowHint uses.
            get => PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Hint");
            set
            {
                PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Hint", value);
                // Writing the field as well means ShowHint sees the new step at once, without
                // waiting for another Start.
                hintSubnumber = value;
            }
        }

        private float timer;
        private bool timerActive;

        protected override void Start()
        {
            base.Start();
            hintSubnumber = PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Hint");
        }

        private void Update()
        {
            if (timerActive)
            {
                timer += Time.deltaTime;

                // The timer only counts after ShowArrowAnim. The arrows hide on the first frame
                // where more than 3 seconds have built up.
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
            // A step with no case does nothing when pressed, for example step 4, which Item2PickUp
            // sets.
            switch (hintSubnumber)
            {
                case 0:
                    GlobalSayPhrase.Instance.SayPhrase("Scene5Hint1");
                    break;
                case 1:
                    ShowArrowAnim(arrowsParent.GetComponent<Animation>().GetClip("Scene5Hint1"));
                    break;
                case 2:
                    GlobalSayPhrase.Instance.SayPhrase("Scene5Hint2");
                    break;
                case 3:
                    bookColorsAnimation.GetComponent<Animation>().Play();
                    break;
            }
        }

        /// <summary>
        /// Resetting the timer here means a second press during a showing restarts the full
        /// 3-second window.
        /// </summary>
        private void ShowArrowAnim(AnimationClip clip)
        {
            timer = 0;
            timerActive = true;
            arrowsParent.SetActive(true);
            arrowsParent.GetComponent<Animation>().clip = clip;
            arrowsParent.GetComponent<Animation>().Play();
        }

        /// <summary>
        /// Stops the countdown as well, so an old timer cannot later hide arrows that a new showing
        /// turned on.
        /// </summary>
        public void HideArrow()
        {
            timer = 0;
            arrowsParent.SetActive(false);
            timerActive = false;
        }
    }
}
