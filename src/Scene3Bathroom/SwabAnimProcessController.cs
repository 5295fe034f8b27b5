/*
 * Plays a two-stage cutscene when the swab is used on its target. The swab animation runs to its
 * end, then this object's checkpoint changes, then the gloves animation runs. Finally the gloves
 * pickup handler is triggered with a synthetic pointer event, as if clicked. Each stage waits by
 * checking Animation.isPlaying once per frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Scene3Bathroom
{
    public class SwabAnimProcessController : MonoBehaviour
    {
        public GameObject swabReactObject;
        public GameObject swabAnim;
        public GameObject glovesAnim;
        public GameObject glovesPickObject;
        void Start()
        {
            swabReactObject.GetComponent<OnReactWithItemInventoryChange>().onReactWithItem += StartSwabAnimation;
        }
        public void StartSwabAnimation()
        {
            StartCoroutine(SwabAnimationProcess());
        }
        IEnumerator SwabAnimationProcess()
        {
            swabAnim.SetActive(true);
            swabAnim.GetComponent<Animation>().Play();
            while (swabAnim.GetComponent<Animation>().isPlaying)
            {
                yield return null;
            }
            swabAnim.SetActive(false);
            GetComponent<LocalSceneCheckpointChangeObject>().ChangeChekpoint();
            glovesAnim.SetActive(true);
            glovesAnim.GetComponent<Animation>().Play();
            while (glovesAnim.GetComponent<Animation>().isPlaying)
            {
                yield return null;
            }
            glovesAnim.SetActive(false);
            glovesPickObject.GetComponent<OnColliderClickInventoryChange>().OnPointerDown(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current));
        }
    }
}
