/*
 * Checks a set of toggles against target values and plays the win sequence when all of them match;
 * it also moves a wrench between toggles. CheckState compares toggleList and correctNumbers by
 * index. On a full match it fires onWin and plays the green light and sound; after the light's
 * animation it activates the loft, changes the checkpoint and deactivates this object.
 * SwitchWrenchTarget presses the active toggle again and, if a different toggle was chosen,
 * presses that one once the wrench animation finishes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Scene11Loft
{
    public class RobotGameStateController : MonoBehaviour
    {
        public delegate void ToogleStateDelegate();

        public ToogleStateDelegate SwitchOffOther;

        public ToogleStateDelegate SwitchOnOther;

        public ToogleStateDelegate RandomRotation;

        public Action onWin;

        /// <summary>
        /// Список переключателей и их допустимых значений переключения
        /// </summary>
        public List<ToggleButton> toggleList;

        public List<int> correctNumbers;

        public GameObject greenLight;

        public GameObject activeToogle;

        public GameObject Loft;

        /// <summary>
        /// Проверка правильности переключения всех индикаторов
        /// </summary>
        public void CheckState()
        {
            // correctNumbers needs at least as many entries as toggleList; an empty toggle list
            // counts as solved.
            for (int i = 0; i < toggleList.Count; i++)
            {
                if (toggleList[i].currentNumber != correctNumbers[i])
                {
                    return;
                }
            }
            // onWin is invoked without a null check, so it must be assigned before the puzzle can
            // be solved.
            onWin();
            greenLight.GetComponent<Animation>().Play();
            GetComponent<AudioSource>().Play();
            StartCoroutine(CorrectProcess());
        }

        private IEnumerator CorrectProcess()
        {
            while (greenLight.GetComponent<Animation>().isPlaying)
            {
                yield return null;
            }
            Loft.SetActive(true);
            GetComponent<LocalSceneCheckpointChangeObject>().ChangeChekpoint();
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Переключение гаечного ключа
        /// </summary>
        public void SwitchWrenchTarget(GameObject target)
        {
            activeToogle.GetComponent<ToggleButton>().TooglePressLogic();
            // Choosing the active toggle again only releases it, leaving no active toggle.
            if (target == activeToogle)
            {
                activeToogle = null;
            }
            else
            {
                StartCoroutine(SwitchingWrenchProcess(target));
            }
        }

        /// <summary>
        /// Анимация перехода ключа от одного переключателя к другому
        /// </summary>
        private IEnumerator SwitchingWrenchProcess(GameObject target)
        {
            while (activeToogle.GetComponent<ToggleButton>().wrench.GetComponent<Animation>().isPlaying)
            {
                yield return null;
            }
            target.GetComponent<ToggleButton>().TooglePressLogic();
        }
    }
}
