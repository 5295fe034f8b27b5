/*
 * Runs the rotary dial. While numberEntered is set, the dial turns 4 degrees per frame until its z
 * angle leaves the 0 to 350 range, then snaps to zero and appends the digit that TelephonePick
 * recorded on the way. The running number is said through the dialogs. A match with targetNumber
 * destroys setActiveObjects, and one second later shows doorProcessObject and cellBack and hides
 * the telephone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Scene13Cell
{
    public class TelephoneCircleMover : MonoBehaviour
    {
        public bool numberEntered;

        /// <summary>
        /// A value of -1 means no digit has been picked during the current return of the dial.
        /// </summary>
        public int pickedNumber;

        public string totalNumber;

        public string targetNumber;

        public GameObject cellBack;

        public GameObject telephoneParent;
        public GameObject doorProcessObject;

        public GameObject[] setActiveObjects;

        void Start()
        {
            pickedNumber = -1;
        }

        void Update()
        {
            if (numberEntered)
            {
                // For example, starting from z = 300, the dial turns for 13 frames to 352, and the
                // next frame snaps it to 0.
                if (transform.localRotation.eulerAngles.z > 0 && transform.localRotation.eulerAngles.z < 350)
                {
                    transform.Rotate(new Vector3(0, 0, 4));
                }
                else
                {
                    transform.localRotation = Quaternion.Euler(0, 0, 0);
                    numberEntered = false;

                    if (pickedNumber != -1)
                    {
                        totalNumber += pickedNumber.ToString();

                        SimpleQuest.Instance.Dialogs.Say(totalNumber);

                        if (totalNumber == targetNumber)
                        {
                            for (int i = 0; i < setActiveObjects.Length; i++)
                            {
                                Destroy(setActiveObjects[i]);
                            }
                            
                            StartCoroutine(FinishProcess());
                        }
                    }

                    // pickedNumber is reset to -1 even when nothing was picked, so TelephonePick
                    // can record the next digit.
                    pickedNumber = -1;
                }
            }
        }

        public void RefreshNumber()
        {
            totalNumber = string.Empty;
        }

        IEnumerator FinishProcess()
        {
            yield return new WaitForSeconds(1);

            doorProcessObject.SetActive(true);

            cellBack.SetActive(true);
            telephoneParent.SetActive(false);
        }

    }
}
