/*
 * Hint button for the basement, with three steps. Step 0 plays a poison animation while the view
 * is blurred and the wild guy is frozen. Steps 1 and 2 play named arrow clips that hide after
 * three seconds. Every write saves the step in PlayerPrefs under the scene name plus "Hint". The
 * getter returns the cached field, which Start fills from PlayerPrefs, so reading it before this
 * Start runs returns 0.
 */
using System.Collections;
using GlobalScripts;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Scene6Basement
{
    public class Scene6Hint : HintButton
    {
        [SerializeField]
        private GameObject arrowsParent;
        [SerializeField]
        private GameObject blurObject;
        [SerializeField]
        private GameObject poisonObject;
        [SerializeField]
        private WildGuyController wildGuyController;

        private int hintSubnumber;

        public int HintSubnumber
        {
            // Unlike the setter, the getter never reads PlayerPrefs. It returns whatever the field
            // holds at that moment.
            get => hintSubnumber;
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

                // Hides the arrows once more than 3 seconds of frame time have passed since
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
            // Step 0 runs a coroutine, so pressing again during its 2.6 seconds starts a second
            // poison sequence that overlaps the first.
            switch (hintSubnumber)
            {
                case 0:
                    StartCoroutine(ShowPoisonHint());
                    break;
                case 1:
                    ShowArrowAnim(arrowsParent.GetComponent<Animation>().GetClip("Scene6Hint1"));
                    break;
                case 2:
                    ShowArrowAnim(arrowsParent.GetComponent<Animation>().GetClip("Scene6Hint2"));
                    break;
            }
        }

        /// <summary>
        /// BlurControll is called once before and once after the wait, around the poison display.
        /// Wild guy movement is blocked for the same span.
        /// </summary>
        private IEnumerator ShowPoisonHint()
        {
            blurObject.GetComponent<BlurController>().BlurControll();
            wildGuyController.BlockMovement();
            poisonObject.SetActive(true);
            poisonObject.GetComponent<Animation>().Play();
            // WaitForSecondsRealtime ignores Time.timeScale, so the poison hides after 2.6 real
            // seconds even if the game is paused.
            yield return new WaitForSecondsRealtime(2.6f);
            poisonObject.SetActive(false);
            wildGuyController.UnblockMovement();
            blurObject.GetComponent<BlurController>().BlurControll();
        }
        
        private void ShowArrowAnim(AnimationClip clip)
        {
            // Restarting the timer gives each press a full 3 seconds before Update hides the
            // arrows.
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
