/*
 * Shows the loft scene's hint for the current progress stage, as a spoken phrase, an arrow
 * animation, or both. The stage is stored in PlayerPrefs under the scene name plus "Hint" and is
 * advanced by Scene11HintChangeController through HintSubnumber. ShowHint reads the cached copy in
 * hintSubnumber. An arrow animation switches arrowsParent on, and Update switches it off again
 * after three seconds unless HideArrow does so first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GlobalScripts;

namespace Scene11Loft
{
    public class Scene11Hint : HintButton
    {
        public GameObject arrowsParent;
        public GameObject arrows2;
        private int hintSubnumber;
        private float timer;
        private bool timerActive;
        [SerializeField]
        private GameObject hintController;

        /// <summary>
        /// Reads always go to PlayerPrefs, so callers see the stored
        /// stage, and writes also refresh the cached field that ShowHint uses.
        /// </summary>
        public int HintSubnumber { get => PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Hint"); set { PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Hint", value); hintSubnumber = value; } }

        // Start is called before the first frame update
        protected override void Start()
        {
            base.Start();
            // A new save has no such key, so GetInt returns 0 and the first hint is used.
            hintSubnumber = PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Hint");
        }

        // Update is called once per frame
        void Update()
        {
            if(timerActive)
            {
                timer += Time.deltaTime;
                // Time only adds up while an arrow is showing, so at 60 frames per second the
                // arrows vanish after about 180 frames.
                if (timer > 3f)
                {
                    timer = 0f;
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
                    GlobalSayPhrase.Instance.SayPhrase("Scene11Hint1");
                    break;
                case 1:
                    ShowArrowAnim(arrowsParent.GetComponent<Animation>().GetClip("Scene11Hint1"));
                    break;
                case 2:
                    ShowArrowAnim(arrowsParent.GetComponent<Animation>().GetClip("Scene11Hint2"));
                    break;
                case 3:
                    GlobalSayPhrase.Instance.SayPhrase("Scene11Hint2");
                    break;
                case 4:
                    // The controller call has to come first because it calls HideArrow. Done after
                    // ShowArrowAnim, it would switch off the arrow that was just started.
                    hintController.GetComponent<Scene11HintChangeController>().FromSwitcherToMainScreen();
                    ShowArrowAnim(arrowsParent.GetComponent<Animation>().GetClip("Scene11Hint3"));
                    break;
                case 5:
                    GlobalSayPhrase.Instance.SayPhrase("Scene11Hint3");
                    break;
                case 6:
                    GlobalSayPhrase.Instance.SayPhrase("Scene11Hint4");
                    break;
                case 7:
                    // arrows2 is switched on here, and nothing in this class switches it off.
                    arrows2.SetActive(true);
                    GlobalSayPhrase.Instance.SayPhrase("Scene11Hint5");
                    ShowArrowAnim(arrowsParent.GetComponent<Animation>().GetClip("Scene11Hint4"));
                    break;
                // Stage 8, which is set once the robot game is won, shows nothing, and neither
                // does any other value.
                default:
                    break;
            }
        }

        private void ShowArrowAnim(AnimationClip clip)
        {
            timer = 0f;
            timerActive = true;
            arrowsParent.SetActive(true);
            arrowsParent.GetComponent<Animation>().clip = clip;
            arrowsParent.GetComponent<Animation>().Play();
        }

        public void HideArrow()
        {
            timer = 0f;
            arrowsParent.SetActive(false);
            timerActive = false;
        }
    }
}
