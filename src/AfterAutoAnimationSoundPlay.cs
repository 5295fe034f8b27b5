/*
 * Waits, only when the object's Animation plays automatically, for the length of its default clip,
 * then spawns a new object whose SoundProcess plays the serialized clip list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AfterAutoAnimationSoundPlay : MonoBehaviour
{

    [SerializeField]
    List<AudioClip> sounds;
    // Use this for initialization
    void Start()
    {
        // Nothing is scheduled without an Animation or when it does not autoplay, so the sounds
        // then never play.
        if (GetComponent<Animation>() != null && GetComponent<Animation>().playAutomatically)
        {
            StartCoroutine(SoundProcess());
        }

    }

    IEnumerator SoundProcess()
    {

        yield return new WaitForSeconds(GetComponent<Animation>().clip.length);
        PlaySound();
    }

    void PlaySound()
    {
        // An empty list skips spawning; the new object gets its own AudioSource before
        // StartSoundProcess runs.
        if (sounds.Count != 0)
        {
            GameObject go = new GameObject();

            go.AddComponent<SoundProcess>();
            go.GetComponent<SoundProcess>().source = go.AddComponent<AudioSource>();
            go.GetComponent<SoundProcess>().clipList = sounds;
            go.GetComponent<SoundProcess>().StartSoundProcess();
        }
    }
}
