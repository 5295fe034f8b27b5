/*
 * Shows the second scene's hint: hintSubnumber, read from PlayerPrefs under the scene name plus
 * "Hint", chooses an arrow animation or a spoken phrase. An arrow hides itself after 3 seconds
 * through the Update timer, or at once through HideArrow. Scene2HintChangeController keeps the
 * stage current as items are taken.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Scene2HouseMainDoor
{
    public class Scene2Hint : GlobalScripts.HintButton
    {
        public GameObject arrow;

        public int hintSubnumber;

        float timer;

        bool timerActive;

        public List<GameObject> changeHintObjects;

        protected override void Start()
        {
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
                    arrow.SetActive(false);
                    timerActive = false;
                }
            }
        }

        /// <summary>
        /// Stages 0, 1 and 3 play arrow clips and stage 2 says a phrase. Stage 4, set after going
        /// to the bath, falls into default and shows nothing.
        /// </summary>
        protected override void ShowHint()
        {
            switch (hintSubnumber)
            {
                case 0:
                    ShowArrowAnim(arrow.GetComponent<Animation>().GetClip("Scene2Hint1"));
                    break;
                case 1:
                    ShowArrowAnim(arrow.GetComponent<Animation>().GetClip("Scene2Hint2"));
                    break;
                case 2:
                    GlobalScripts.GlobalSayPhrase.Instance.SayPhrase("Scene2Hint1");
                    break;
                case 3:
                    ShowArrowAnim(arrow.GetComponent<Animation>().GetClip("Scene2Hint3"));
                    break;
                default:
                    break;
            }
        }

        void ShowArrowAnim(AnimationClip clip)
        {
            // Restarting the timer at zero gives each new arrow a full 3 seconds, even if one was
            // already showing.
            timer = 0;
            timerActive = true;
            arrow.SetActive(true);
            arrow.GetComponent<Animation>().clip = clip;
            arrow.GetComponent<Animation>().Play();
        }

        public void HideArrow()
        {
            timer = 0;
            arrow.SetActive(false);
            timerActive = false;
        }
    }
}
