/*
 * Holds the state of the code panel: the buttons append digits to a string, and CheckCode compares
 * that string with code, firing onWin and running the success sequence on a match. While enabled,
 * it routes the ad dialog's open and close delegates to switch the buttons' colliders off and on.
 * On disable it clears those delegates and stops the button animations. buttonsBlocked is shared
 * with the buttons so that only one press is handled at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GlobalScripts;

namespace Scene11Loft
{
    public class CrutchGameController : MonoBehaviour
    {
        public string code;
        public bool buttonsBlocked;
        public GameObject switchGOOn;
        public GameObject switchGOOff;
        public GameObject backButton;
        public GameObject loftGO;
        public GameObject crutchGame;
        public Action onWin;
        public List<GameObject> buttons;
        private string enteredNumbers = string.Empty;  

        /// <summary>
        /// Ввод цифр
        /// </summary>
        public void EnterNumber(int number)
        {
            // The int is appended as text, so entering 1 and then 0 builds "10".
            enteredNumbers += number;
            // Assigning rather than adding replaces any earlier OnPress handlers on the back
            // button with StopCrutchAnimation.
            backButton.GetComponent<OnClickSetActiveObjects>().OnPress = StopCrutchAnimation;
        }

        private void OnEnable()
        {
            AdsDialogWindow.Instance.onDialogOpen = null;
            AdsDialogWindow.Instance.onDialogClose = null;
            AdsDialogWindow.Instance.onDialogOpen += ButtonsColliderDeactivate;
            AdsDialogWindow.Instance.onDialogClose += ButtonsColliderActivate;
        }

        private void OnDisable()
        {
            AdsDialogWindow.Instance.onDialogOpen = null;
            AdsDialogWindow.Instance.onDialogClose = null;
            StopCrutchAnimation();
        }

        public void ButtonsColliderActivate()
        {
            foreach (var item in buttons)
            {
                item.GetComponent<BoxCollider2D>().enabled = true;
            }
        }

        public void ButtonsColliderDeactivate()
        {
            foreach (var item in buttons)
            {
                item.GetComponent<BoxCollider2D>().enabled = false;
            }
        }

        /// <summary>
        /// Метод проверки правильности кода
        /// </summary>
        public void CheckCode()
        {
            if (code == enteredNumbers)
            {
                onWin();
                StartCoroutine(CorrectProcess());
            }
            // The entry is cleared after every check, matched or not, so a wrong code has to be
            // entered again from the start.
            RefreshCode();          
        }

        public void RefreshCode()
        {
            enteredNumbers = string.Empty;
        }

        private IEnumerator CorrectProcess()
        {
            switchGOOn.SetActive(true);
            switchGOOff.SetActive(false);
            yield return new WaitForSeconds(1f);
            gameObject.GetComponent<LocalSceneCheckpointChangeObject>().ChangeChekpoint();
            loftGO.SetActive(true);
            crutchGame.SetActive(false);
        }

        public void StopCrutchAnimation()
        {
            foreach (var item in buttons)
            {
                var anim = item.transform.GetChild(0).GetComponent<Animation>();
                anim.Stop();
                // Each button's animated child is moved 100 units down after it stops.
                anim.gameObject.transform.position -= Vector3.up * 100f;
            }
            buttonsBlocked = false;
        }
    }
}
