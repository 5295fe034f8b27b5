/*
 * Plays the piano win sequence as a timed coroutine: screamer sound, then after 0.5 s it closes
 * the piano view by simulating a press on the exit object and hides the container. After 1 s it
 * plays the skeleton sound and writes the piano checkpoint, and after another 0.5 s it simulates a
 * press that opens the skeleton scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Scene9Bedroom
{
    public class PianoGameWinProcessController : MonoBehaviour 
    {
        [SerializeField]
        private GameObject pianoCollider;
    
        [SerializeField]
        private GameObject pianoContainer;
    
        [SerializeField]
        private GameObject skeletonObject;
    
        [SerializeField]
        private GameObject skeletonSceneCaller;
    
        [SerializeField]
        private GameObject screamerSoundController;
    
        public void StartWinProcess()
        {
            StartCoroutine(WinProcess());
        }
    
        IEnumerator WinProcess()
        {
            screamerSoundController.GetComponent<AudioSource>().Play();
    
            yield return new WaitForSeconds(0.5f);
            // Reuses the exit button's own press handler with a synthetic event, so the piano
            // closes the same way as when the player taps exit.
            pianoContainer.GetComponent<PianoController>()
                          .exitObject.GetComponent<OnClickSetActiveObjects>()
                          .OnPointerDown(new PointerEventData(EventSystem.current));
            // This component must not be inside pianoContainer, because deactivating the
            // GameObject that runs a coroutine stops it.
            pianoContainer.SetActive(false);
    
            yield return new WaitForSeconds(1f);
            skeletonObject.GetComponent<OnClickSoundPlay>().PlaySound();
            pianoCollider.GetComponent<LocalSceneCheckpointChangeObject>().ChangeChekpoint();
    
            yield return new WaitForSeconds(0.5f);
            PointerEventData data = new PointerEventData(EventSystem.current);
            skeletonSceneCaller.GetComponent<OnClickSetActiveObjects>().OnPointerDown(data);
        }
    }
}
