/*
 * When the center button is pressed, checks the three circles: circle 1 must show 3 times circle
 * 0, and circle 2 must show 9 times circle 0. For example, if circle 0 shows 2, circle 1 must show
 * 6 and circle 2 must show 18. A wrong answer plays the fail sound and a vibration clip. A right
 * answer plays the success sound, invokes boxOpen, plays the correct-rotate clip, waits a second,
 * changes the checkpoint and presses the back button. processActive ignores presses while either
 * clip runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Scene7Corridor
{
    public class BookGameLogic : MonoBehaviour
    {
        public List<GameObject> circleList;
        public GameObject centerButton;
        public GameObject backButton;

        private bool processActive;

        [SerializeField]
        private AudioClip successSound;
        [SerializeField]
        private AudioClip unsuccessSound;

        public System.Action boxOpen;

        private void Start()
        {
            centerButton.GetComponent<BookCenterButton>().onPress += TryToOpenBook;
        }

        private void TryToOpenBook()
        {
            if (!processActive)
            {
                int code = circleList[0].GetComponent<BookCircleRotation>().GetCurrentCircleNumber();
                // The code is multiplied by 3 before each comparison, so the second check uses 9
                // times circle 0.
                code *= 3;

                if (code != circleList[1].GetComponent<BookCircleRotation>().GetCurrentCircleNumber())
                {
                    GetComponent<AudioSource>().clip = unsuccessSound;
                    GetComponent<AudioSource>().Play();
                    StartCoroutine(WrongAnimationProcess());
                    return;
                }
                
                code *= 3;
                if (code != circleList[2].GetComponent<BookCircleRotation>().GetCurrentCircleNumber())
                {
                    GetComponent<AudioSource>().clip = unsuccessSound;
                    GetComponent<AudioSource>().Play();
                    StartCoroutine(WrongAnimationProcess());
                    return;
                }
                GetComponent<AudioSource>().clip = successSound;
                GetComponent<AudioSource>().Play();
                StartCoroutine(CorrectAnimationProcess());
            }
        }
        
        private IEnumerator WrongAnimationProcess()
        {
            // Set inside the coroutine, which runs synchronously up to its first yield, so it is
            // already set when TryToOpenBook returns.
            processActive = true;
            Animation buttonAnim = centerButton.GetComponent<Animation>();
            buttonAnim.clip = buttonAnim.GetClip("StoneVibration");
            buttonAnim.Play();
            while (buttonAnim.isPlaying)
            {
                yield return null;
            }
            processActive = false;
            
        }
        
        private IEnumerator CorrectAnimationProcess()
        {
            processActive = true;
            
            // boxOpen is invoked without a null check, so a subscriber must be attached before a
            // correct answer.
            boxOpen.Invoke();
            
            Animation buttonAnim = centerButton.GetComponent<Animation>();
            buttonAnim.clip = buttonAnim.GetClip("StoneCorrectRotate");
            buttonAnim.Play();
            while (buttonAnim.isPlaying)
            {
                yield return null;
            }

            yield return new WaitForSeconds(1);

            processActive = false;
            
            GetComponent<LocalSceneCheckpointChangeObject>().ChangeChekpoint();
            
            
            // Builds a pointer event for the current EventSystem and calls the back button's
            // OnPointerDown directly, leaving the puzzle as if the player had pressed back.
            PointerEventData data = new PointerEventData(EventSystem.current);
            backButton.GetComponent<OnClickSetActiveObjects>().OnPointerDown(data);
        }
    }
}
