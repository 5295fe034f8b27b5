/*
 * Shows the bathroom scene's hint from hintSubnumber, loaded from PlayerPrefs under the scene name
 * plus "Hint". Stages 0 and 2 play an arrow clip on arrowsParent, and stages 1 and 3 say a phrase.
 * Setting HintSubnumber also saves the new value to PlayerPrefs. A shown arrow hides itself after
 * 3 seconds, or at once through HideArrow.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Scene3Bathroom
{
    public class Scene3Hint : GlobalScripts.HintButton
    {
        public GameObject arrowsParent;

        int hintSubnumber;

        public int HintSubnumber
        {
            get
            {
                return hintSubnumber;
            }

            // The key is written before the field is set, so a stage set during play survives a
            // scene reload.
            set
            {
                PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Hint", value);
                hintSubnumber = value;
            }
        }

        float timer;

        bool timerActive;

        protected override void Start()
        {
            base.Start();

            // Start assigns the field rather than the property, so loading does not write the same
            // value back.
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
            // Values outside 0 to 3 show nothing.
            switch (hintSubnumber)
            {
                case 0:
                    ShowArrowAnim(arrowsParent.GetComponent<Animation>().GetClip("Scene3Hint1"));
                    break;
                case 1:
                    GlobalScripts.GlobalSayPhrase.Instance.SayPhrase("Scene3Hint1");
                    break;
                case 2:
                    ShowArrowAnim(arrowsParent.GetComponent<Animation>().GetClip("Scene3Hint2"));
                    break;
                case 3:
                    GlobalScripts.GlobalSayPhrase.Instance.SayPhrase("Scene3Hint2");
                    break;
                default:
                    break;
            }
        }

        void ShowArrowAnim(AnimationClip clip)
        {
            timer = 0;
            timerActive = true;
            // The arrows are shown before the clip is set and played; the timer in Update switches
            // them off again.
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
