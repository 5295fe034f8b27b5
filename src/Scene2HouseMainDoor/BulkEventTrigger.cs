/*
 * Runs a one-time animation on the first click and notifies onStartAnim listeners before it
 * starts. Once the animation stops, it adds OnColliderClickCheckpointChange and
 * OnColliderClickInventoryChange to the object, plays the sounds and removes AnimationOnClick.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Scene2HouseMainDoor
{
    public class BulkEventTrigger : MonoBehaviour
    {
        [SerializeField]
        List<AudioClip> sounds;

        public System.Action onStartAnim;

        bool animStarted;

        public void OnMouseDown()
        {
            if (!animStarted)
            {
                // onStartAnim is invoked without a null check, so at least one handler must be
                // attached before the first click; Scene2HintChangeController attaches
                // BalusterPickedUp.
                onStartAnim();
                GetComponent<Animation>().Play();
                StartCoroutine(AnimationProcess());
                animStarted = true;
            }
        }

        public void ActivateClickHandlers()
        {
            gameObject.AddComponent<OnColliderClickCheckpointChange>();
            gameObject.AddComponent<OnColliderClickInventoryChange>();

            PlaySound();

            Destroy(GetComponent<AnimationOnClick>());
        }

        void PlaySound()
        {
            // With no clips nothing is created. Otherwise a new GameObject gets a SoundProcess
            // with its own AudioSource and the clip list.
            if (sounds.Count != 0)
            {
                GameObject source = new GameObject();
                source.AddComponent<SoundProcess>();
                source.GetComponent<SoundProcess>().source = source.AddComponent<AudioSource>();
                source.GetComponent<SoundProcess>().clipList = sounds;
                source.GetComponent<SoundProcess>().StartSoundProcess();
            }
        }

        IEnumerator AnimationProcess()
        {
            // Polls once per frame until the clip ends.
            while (GetComponent<Animation>().isPlaying)
            {
                yield return null;
            }

            ActivateClickHandlers();
        }
    }
}
