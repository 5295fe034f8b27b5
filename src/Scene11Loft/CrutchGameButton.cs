/*
 * One key of a code panel: pressing it plays its child's CrutchAnimation and, after 0.4 seconds,
 * sends its number to the parent CrutchGameController. The controller's buttonsBlocked flag,
 * shared by all keys, makes further presses be ignored until 0.6 seconds later, one second in all.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Scene11Loft
{
    public class CrutchGameButton : MonoBehaviour
    {
        public int number;
        private GameObject crutch;
        private Animation anim;
        private CrutchGameController controller;

        private void Start()
        {
            crutch = transform.GetChild(0).gameObject;
            anim = crutch.GetComponent<Animation>();
            anim.clip = anim.GetClip("CrutchAnimation");
            controller = transform.parent.GetComponent<CrutchGameController>();
        }

        private void Update()
        {

        }

        private void OnMouseDown()
        {
            if (!controller.buttonsBlocked)
            {
                anim.Play();
                controller.buttonsBlocked = true;
                StartCoroutine(BlockPanel());
            }
        }

        private IEnumerator BlockPanel()
        {
            yield return new WaitForSeconds(0.4f);
            controller.GetComponent<AudioSource>().Play();
            // Number 10 clears the entered digits, 11 submits them, and any other number is
            // appended as a digit; for example, keys 4, 2 and then 11 submit "42".
            switch (number)
            {
                case 10:
                    controller.RefreshCode();
                    break;
                case 11:
                    controller.CheckCode();
                    break;
                default:
                    controller.EnterNumber(number);
                    break;
            }
            yield return new WaitForSeconds(0.6f);
            controller.buttonsBlocked = false;
        }
    }
}
