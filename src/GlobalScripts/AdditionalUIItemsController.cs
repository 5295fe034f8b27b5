using System;
using System.Collections.Generic;
using UnityEngine;

namespace GlobalScripts
{
    public class AdditionalUIItemsController : MonoBehaviour
    {
        public delegate void EmptyDelegate();

        public static AdditionalUIItemsController Instance;

        /// <summary>
        /// Активная подсказка
        /// </summary>
        [HideInInspector]
        public GameObject activeHint;

        /// <summary>
        /// Иконки подсказок
        /// </summary>
        public List<GameObject> hintButtons;

        /// <summary>
        /// Делегат открытия окна с подсказкой
        /// </summary>
        public EmptyDelegate OnHintOpen;

        /// <summary>
        /// Делегат закрытия окна с подсказкой
        /// </summary>
        public EmptyDelegate OnHintClose;

        /// <summary>
        /// Open/Close state
        /// </summary>
        private bool hintIsShowing;

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
        }

        private void Start()
        {
            for (int i = 0; i < Enum.GetValues(typeof(Hints)).Length; i++)
            {
                if (PlayerPrefs.GetInt("HintButton" + i) == 1)
                {
                    hintButtons[i].SetActive(true);
                }
            }
        }

        /// <summary>
        /// При нажатии кнопки выбранной подсказкой, она открывается или закрывается
        /// </summary>
        /// <param name="hint"></param>
        public void OnHintButtonPress(GameObject hint)
        {
            if (!hintIsShowing)
            {
                activeHint = hint;
                ChangeHintState(true);
                if (OnHintOpen != null)
                {
                    OnHintOpen();
                }

            }
            else
            {
                ChangeHintState(false);
                if (activeHint == hint)
                {
                    activeHint = null;
                    if (OnHintClose != null)
                    {
                        OnHintClose();
                    }

                }
                else
                {
                    activeHint = hint;
                    ChangeHintState(true);
                    if (OnHintOpen != null)
                    {
                        OnHintOpen();
                    }
                }
            }
        }

        /// <summary>
        /// Открытие кнопки подсказки
        /// </summary>
        /// <param name="hint"></param>
        public void ActivateButtons(Hints hint)
        {
            hintButtons[(int)hint].SetActive(true);
            PlayerPrefs.SetInt("HintButton" + (int)hint, 1);
        }

        /// <summary>
        /// Закрытие кнопки подсказки
        /// </summary>
        /// <param name="hint"></param>
        public void DeactivateButtons(Hints hint)
        {
            hintButtons[(int)hint].SetActive(false);
            PlayerPrefs.SetInt("HintButton" + (int)hint, 0);
        }

        /// <summary>
        /// Открытие или закрытие временного окна с подсказкой
        /// </summary>
        /// <param name="needToActivate"></param>
        public void ChangeHintState(bool needToActivate)
        {
            if(activeHint != null)
            {
                if (needToActivate)
                {
                    activeHint.SetActive(true);
                }
                else
                {
                    activeHint.SetActive(false);
                }
                hintIsShowing = needToActivate;
            }
        }

        /// <summary>
        /// Деактивировать все подсказки (предназначено для новой игры)
        /// </summary>
        public void DeactivateAllHints()
        {
            foreach (Hints item in Enum.GetValues(typeof(Hints)))
            {
                DeactivateButtons(item);
            }
        }
    }
}
