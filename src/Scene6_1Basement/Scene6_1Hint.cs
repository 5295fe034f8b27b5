/*
 * Hint button for the second basement view. Step 0 plays an arrow clip that hides after three
 * seconds, step 1 says a phrase, and higher steps show nothing. The step is stored in PlayerPrefs
 * under the scene name plus "Hint". The getter reads PlayerPrefs, while ShowHint uses the field
 * that Start and the setter fill.
 */
using GlobalScripts;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Scene6_1Basement
{
    public class Scene6_1Hint : HintButton
    {
        [SerializeField] 
        private GameObject arrowsParent;
        private int hintSubnumber;
        
        public int HintSubnumber
        {
            // Reads PlayerPrefs every time, so the value matches the saved step even before this
            // object's Start has run.
            get => PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Hint");
            set
            {
                PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Hint", value);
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

                // Fires on the first frame past 3 seconds, then stops the countdown until the next
                // ShowArrowAnim.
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
            // Step 2, set once both goals are done, has no case, so a press shows nothing.
            switch (hintSubnumber)
            {
                case 0:
                    ShowArrowAnim(arrowsParent.GetComponent<Animation>().GetClip("Scene6_1Hint1"));
                    break;
                case 1:
                    GlobalSayPhrase.Instance.SayPhrase("Scene6_1Hint1");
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

        /// <summary>
        /// Also resets the timer, so a pending countdown cannot hide arrows from a later showing.
        /// </summary>
        public void HideArrow()
        {
            timer = 0;
            arrowsParent.SetActive(false);
            timerActive = false;
        }
    }
}
