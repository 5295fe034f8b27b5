/*
 * Writes its key and value as a checkpoint of the active scene, optionally after playing the
 * object's Animation. Without an Animation, or with ignoreAnimationComponent set, the write is
 * immediate. Otherwise a coroutine plays the clip, waits until it stops, plays the follow-up
 * sounds and only then writes, so react objects change after the animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LocalSceneCheckpointChangeObject : AbstractCheckpointChangeObject 
{
    public bool ignoreAnimationComponent;
    public List<AudioClip> soundsAfterAnimation;

    public override void ChangeChekpoint()
    {
        if(string.IsNullOrEmpty(key))
        {
            return;
        }

        if(GetComponent<Animation>() == null)
        {
            SimpleQuest.Instance.Checkpoints.SetLocalSceneCheckpoint(key, value);
            return;
        }

        if(!ignoreAnimationComponent)
        {
            StartCoroutine(AnimationProcess());
            return;
        }

        SimpleQuest.Instance.Checkpoints.SetLocalSceneCheckpoint(key, value);
    }

    /// <summary>
    /// Animation or screamer process
    /// </summary>
    private IEnumerator AnimationProcess()
    {
        // isPlaying is polled once per frame, and the checkpoint is written on the first frame it
        // reads false.
        Animation anim = GetComponent<Animation>();
        anim.Play();

        while(anim.isPlaying)
        {
            yield return null;
        }

        PlaySoundAfterAnimation();

        SimpleQuest.Instance.Checkpoints.SetLocalSceneCheckpoint(key, value);
    }

    /// <summary>
    /// Creates a separate GameObject with its own AudioSource and a SoundProcess, hands over the
    /// clip list and starts it. Only a null list skips this; an empty list still creates the
    /// object.
    /// </summary>
    public void PlaySoundAfterAnimation()
    {
        if(soundsAfterAnimation != null)
        { 
            GameObject soundController = new GameObject();
            soundController.AddComponent<SoundProcess>();
            soundController.GetComponent<SoundProcess>().source = soundController.AddComponent<AudioSource>();
            soundController.GetComponent<SoundProcess>().clipList = soundsAfterAnimation;
            soundController.GetComponent<SoundProcess>().StartSoundProcess();
        }
    }
}
