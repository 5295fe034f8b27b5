/*
 * Subscribes to OnReact of the OnReactWithItemCheckpointChange on the same object and, on each
 * reaction, spawns an object whose SoundProcess plays the clip list.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(OnReactWithItemCheckpointChange))]
public class OnItemReactSoundPlay : MonoBehaviour
{

    public List<AudioClip> sounds;
void Start()
    {
        OnReactWithItemCheckpointChange onReact = GetComponent<OnReactWithItemCheckpointChange>();
        onReact.OnReact += PlaySound;
    }

    public void PlaySound()
    {
        // An empty list plays nothing; each reaction makes a separate object.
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
