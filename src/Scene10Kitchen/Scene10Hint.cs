using UnityEngine;
using UnityEngine.SceneManagement;
using GlobalScripts;

namespace Scene10Kitchen
{
    /// <summary>
    /// Изменяемая кнопка подсказки в сцене 10
    /// </summary>
    public class Scene10Hint : HintButton
    {
        /// <summary>
        /// Номер подсказки в сцене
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

        /// <summary>
        /// Доп. анимация стрелок
        /// </summary>
        public GameObject arrowsParent;

        /// <summary>
        /// Номер подсказки в сцене
        /// </summary>
        private int hintSubnumber;

        /// <summary>
        /// Таймер для стрелок
        /// </summary>
        private float timer;

        private bool timerActive;

        protected override void Start()
        {
            base.Start();
            hintSubnumber = PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Hint");
        }

        /// <summary>
        /// Hide arrows when the timer runs out
        /// </summary>
        private void Update()
        {
            if (timerActive)
            {
                timer += Time.deltaTime;
                if (timer > 3f)
                {
                    timer = 0;
                    arrowsParent.SetActive(false);
                    timerActive = false;
                }
            }
        }

        /// <summary>
        /// В зависимости от подсказки проигрывает нужный ампл
        /// </summary>
        protected override void ShowHint()
        {
            switch (hintSubnumber)
            {
                case 0:
                    GlobalSayPhrase.Instance.SayPhrase("Scene10Hint1");
                    break;
                case 1:
                    GlobalSayPhrase.Instance.SayPhrase("Scene10Hint2");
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
