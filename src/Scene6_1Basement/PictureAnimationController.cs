/*
 * When the react object's OnReact fires, plays this object's Animation. Once it has stopped, asks
 * the LocalSceneCheckpointChangeObject on the same object to play its sound and then change the
 * checkpoint.
 */
using System.Collections;
using UnityEngine;

namespace Scene6_1Basement
{
    public class PictureAnimationController : MonoBehaviour
    {
        public GameObject reactObject;

        private Animation anim;
    
        // Start is called before the first frame update
        void Start()
        {
            anim = GetComponent<Animation>();
        
            reactObject.GetComponent<OnReactWithItemCheckpointChange>().OnReact += PlayPictureAnimation;
        }

        public void PlayPictureAnimation()
        {
            anim.Play();
            StartCoroutine(AnimProcess());
        }

        private IEnumerator AnimProcess()
        {
            // Polls isPlaying each frame, so the checkpoint step waits for the whole clip to end.
            while (anim.isPlaying)
            {
                yield return null;
            }
            
            // The sound call comes before the checkpoint change on the same component.
            GetComponent<LocalSceneCheckpointChangeObject>().PlaySoundAfterAnimation();
            GetComponent<LocalSceneCheckpointChangeObject>().ChangeChekpoint();
        }
    }
}
