/*
 * Plays each clip in clipList in turn on source, waiting for each clip's length before the next.
 * Afterwards it destroys its own GameObject unless blockDestroying is set. With an empty list,
 * destruction is requested as soon as StartSoundProcess runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundProcess : MonoBehaviour
{
    public AudioSource source;
    public List<AudioClip> clipList;
    public bool blockDestroying = false;

    public void StartSoundProcess()
    {
        StartCoroutine(Process());
    }

    IEnumerator Process()
    {
        foreach (var clip in clipList)
        {
            source.clip = clip;
            source.Play();
            yield return new WaitForSeconds(clip.length);
        }

        if (!blockDestroying)
        {
            Destroy(gameObject);
        }
    }
}
