/*
 * Makes the hall hint button act on a step number stored in PlayerPrefs under the scene name plus
 * "Hint". ShowHint uses the step cached at Start or last set through the property to speak a
 * phrase, play a named arrow clip or animate the hint picture. Arrow clips hide themselves three
 * seconds after starting unless HideArrow runs first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GlobalScripts;

namespace Scene4Hall
{
    // динамическая подсказка (зависит от прошённости сцены)
    public class Scene4Hint : HintButton
    {
        public GameObject arrowsParent;
        [SerializeField]
        private GameObject hintPicture;
        private int hintSubnumber;
        /// <summary>
        /// The getter reads PlayerPrefs directly, but ShowHint reads the private copy, which only
        /// the setter and Start update.
        /// </summary>
        public int HintSubnumber
        {
            get
            {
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
            base.Start();
            hintSubnumber = PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Hint");
        }
        protected float timer;
        bool timerActive;
        private void Update()
        {
            if (timerActive)
            {
                timer += Time.deltaTime;
                // The timer runs only while an arrow clip is showing; past three seconds it hides
                // the arrows and stops.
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
            timer = 0;
            // Steps outside 0 to 7, such as 8, match no case and show nothing.
            switch (hintSubnumber)
            {
                case 0:
                    GlobalSayPhrase.Instance.SayPhrase("Scene4Hint1");
                    break;
                case 1:
                    ShowArrowAnim(arrowsParent.GetComponent<Animation>().GetClip("Scene4Hint1"));
                    break;
                case 2:
                    ShowArrowAnim(arrowsParent.GetComponent<Animation>().GetClip("Scene4Hint2"));
                    break;
                case 3:
                    ShowArrowAnim(arrowsParent.GetComponent<Animation>().GetClip("Scene4Hint3"));
                    break;
                case 4:
                    ShowArrowAnim(arrowsParent.GetComponent<Animation>().GetClip("Scene4Hint4"));
                    // Step 4 also presses the fourth watched object of the parent's
                    // Scene4HintChangeController; when that controller has subscribed, its
                    // Obj3Inactive runs and moves the step away from 4.
                    transform.parent.GetComponent<Scene4HintChangeController>().changeHintObjects[3].GetComponent<OnClickSetActiveObjects>().OnPointerDown(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current));
                    break;
                case 5:
                    hintPicture.GetComponent<Animation>().Play();
                    break;
                case 6:
                    ShowArrowAnim(arrowsParent.GetComponent<Animation>().GetClip("Scene4Hint5"));
                    break;
                case 7:
                    GlobalSayPhrase.Instance.SayPhrase("Scene4Hint2");
                    break;
            }
        }
        void ShowArrowAnim(AnimationClip clip)
        {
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
