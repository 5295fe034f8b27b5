/*
 * Implements one ten-position rotating toggle of the robot game. A click either takes or releases
 * the wrench here, or hands the click to the parent RobotGameStateController's SwitchWrenchTarget.
 * Each rotation step moves targetAngle by 36 degrees, updates currentNumber between 1 and 10, and
 * asks the controller to CheckState. Update eases the real rotation toward targetAngle, and the
 * controller drives the toggle through its SwitchOffOther, SwitchOnOther and RandomRotation
 * events.
 */
using System.Collections;
using UnityEngine;

namespace Scene11Loft
{
    public class ToggleButton : MonoBehaviour
    {
        #region Local Variables

        private bool wrenchActive;
        private float currentAngle;
        private float targetAngle;
        private Animation wrenchAnim;

        #endregion

        #region Inspector Variables

        public GameObject wrench;
        /// <summary>
        /// This is the position from 1 to 10. Each 36-degree step changes it by one and wraps
        /// around.
        /// </summary>
        public int currentNumber;

        #endregion

        #region Links

        RobotGameStateController robotController;

        #endregion

        private void Start()
        {
            currentAngle = transform.localRotation.eulerAngles.z;
            targetAngle = currentAngle;
            // The first child has to carry an Animation with the WrenchAnimActive and
            // WrenchAnimDeactive clips.
            wrenchAnim = transform.GetChild(0).gameObject.GetComponent<Animation>();
            robotController = transform.parent.GetComponent<RobotGameStateController>();
            transform.parent.GetComponent<RobotGameStateController>().SwitchOffOther += DeactivateCollider;
            transform.parent.GetComponent<RobotGameStateController>().SwitchOnOther += ActivateCollider;
            transform.parent.GetComponent<RobotGameStateController>().RandomRotation += RotateRandom;
        }

        #region OnMouseDown

        public void OnMouseDown()
        {
            if (robotController.activeToogle == null)
                TooglePressLogic();
            else
                robotController.SwitchWrenchTarget(gameObject);
        }

        public void TooglePressLogic()
        {
            if (!wrenchActive)
            {
                wrench.SetActive(true);
                wrenchAnim.clip = wrenchAnim.GetClip("WrenchAnimActive");
                wrenchActive = true;
                robotController.activeToogle = gameObject;
                wrenchAnim.Play();
            }
            else
            {
                wrenchAnim.clip = wrenchAnim.GetClip("WrenchAnimDeactive");
                wrenchActive = false;
                transform.parent.GetComponent<RobotGameStateController>().SwitchOffOther -= DeactivateCollider;
                transform.parent.GetComponent<RobotGameStateController>().SwitchOffOther += DeactivateCollider;
                transform.parent.GetComponent<RobotGameStateController>().SwitchOnOther();
                wrenchAnim.Play();
                // The wrench stays visible until the closing animation ends, and then HideWrench
                // switches it off.
                StartCoroutine(HideWrench());
            }
        }

        private void Update()
        {
            currentAngle = transform.localRotation.eulerAngles.z;
            // Each frame moves half of the remaining angle. Going from 0 toward 36 degrees, the
            // toggle passes 18, 27 and 31.5 and settles within a few frames.
            transform.localRotation = Quaternion.Lerp(Quaternion.Euler(new Vector3(0, 0, currentAngle)), Quaternion.Euler(new Vector3(0, 0, targetAngle)), 0.5f);
        }

        private IEnumerator HideWrench()
        {
            while (wrenchAnim.isPlaying)
                yield return null;

            wrench.SetActive(false);
        }

        public void RotateLeft()
        {
            currentAngle = transform.localRotation.eulerAngles.z;
            // A left step adds 36 degrees and counts down, so from 1 it wraps to 10.
            targetAngle = targetAngle + 36;
            currentNumber--;
            if (currentNumber <= 0) currentNumber = 10;
            transform.parent.GetComponent<RobotGameStateController>().CheckState();
        }

        public void RotateRight()
        {
            currentAngle = transform.localRotation.eulerAngles.z;
            targetAngle = targetAngle - 36;
            currentNumber++;
            // A right step subtracts 36 degrees and counts up, so from 10 it wraps to 1.
            if (currentNumber >= 11) currentNumber = 1;
            transform.parent.GetComponent<RobotGameStateController>().CheckState();
        }

        public void ActivateCollider()
        {
            GetComponent<BoxCollider2D>().enabled = true;
        }

        public void DeactivateCollider()
        {
            GetComponent<BoxCollider2D>().enabled = false;
        }

        public void RotateRandom()
        {
            // The integer Range excludes its upper bound, so this makes 0 to 3 left steps without
            // calling CheckState. For example, number 2 turned 3 steps gives -1, which is stored
            // as 10 + -1 = 9, the same result as three RotateLeft calls.
            int rndNumber = Random.Range(0, 4);
            float rndAngle = rndNumber * 36;
            currentAngle = transform.localRotation.eulerAngles.z;
            targetAngle = targetAngle + rndAngle;
            currentNumber -= rndNumber;
            if (currentNumber <= 0) currentNumber = 10 + currentNumber;
        }

        #endregion
    }
}
