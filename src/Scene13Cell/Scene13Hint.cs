/*
 * Shows the cell scene's hint for the stored stage. Stages 0 to 2 play one of three arrow
 * animations with arrow2 hidden. Stage 3 plays the animation of AdditionalUIItemsController's
 * active hint, says a phrase and switches this button off. The stage is stored under the scene
 * name plus "Hint", so it is kept apart from the loft scene's value.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GlobalScripts;

namespace Scene13Cell
{
    public class Scene13Hint : HintButton
    {
        public GameObject arrowsParent;
        public GameObject arrow2;
        private int hintSubnumber;
        private float timer;
        private bool timerActive;

        [SerializeField]
        private GameObject hintController;

        /// <summary>
        /// Reads go to PlayerPrefs every time. Writes also refresh the cached hintSubnumber that
        /// ShowHint switches on, which is otherwise loaded only in Start.
        /// </summary>
        public int HintSubnumber { get => PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Hint"); set { PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Hint", value); hintSubnumber = value; } }

        // Start is called before the first frame update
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
                // The arrows hide themselves 3 seconds after ShowArrowAnim unless HideArrow runs
                // first.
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
                    ShowArrowAnim(arrowsParent.GetComponent<Animation>().GetClip("Scene13Hint1"));
                    arrow2.SetActive(false);
                    break;
                case 1:
                    ShowArrowAnim(arrowsParent.GetComponent<Animation>().GetClip("Scene13Hint2"));
                    arrow2.SetActive(false);
                    break;
                case 2:
                    ShowArrowAnim(arrowsParent.GetComponent<Animation>().GetClip("Scene13Hint3"));
                    arrow2.SetActive(false);
                    break;
                case 3:
                    AdditionalUIItemsController.Instance.activeHint.GetComponent<Animation>().Play();
                    GlobalSayPhrase.Instance.SayPhrase("Scene13Hint1");
                    // After the last hint the button switches itself off, and while it is inactive
                    // its Update does not run.
                    gameObject.SetActive(false);
                    break;
                // Values above 3 show nothing.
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
