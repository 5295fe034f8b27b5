/*
 * Runs the falling cutscene. It calls DeactivateAllHints, starts the sound sequence and the
 * default animation, polls every frame until the animation stops, then loads Scene13Cell. Without
 * a default clip, isPlaying is false at once and the load follows almost immediately.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using GlobalScripts;

namespace Scene12_Fall
{
    public class FallSceneController : MonoBehaviour
    {
        // Start is called before the first frame update
        void Start()
        {
            AdditionalUIItemsController.Instance.DeactivateAllHints();
            GetComponent<SoundProcess>().StartSoundProcess();
            GetComponent<Animation>().Play();
            StartCoroutine(FallProcess());
        }

        IEnumerator FallProcess()
        {
            while(GetComponent<Animation>().isPlaying)
            {
                yield return null;
            }

            SceneManager.LoadScene("Scene13Cell");
        }
    }
}
