/*
 * Plays its clip on a temporary object on pointer down or when PlaySound is called; that object
 * removes itself after 3 seconds.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class OnClickSoundPlay : MonoBehaviour, IPointerDownHandler
{

    public AudioClip sound;

    public bool playOnce;
    // Use this for initialization

    public void OnPointerDown(PointerEventData eventData)
    {
        PlaySound();
    }

    public void PlaySound()
    {
        if (sound != null) 
        {
            if (playOnce)
            {
                string levelName = SceneManager.GetActiveScene().name;
                // With playOnce, the key scene name plus object name marks the sound as played
                // across sessions; for example "Level1" and "Door" give "Level1Door". A missing
                // key reads 0, so the first press plays.
                if (PlayerPrefs.GetInt(levelName + gameObject.name) == 1)
                {
                    return;
                }
                else
                {
                    PlayerPrefs.SetInt(levelName + gameObject.name, 1);
                }
            }
            GameObject go = new GameObject("Sound");
            go.AddComponent<AudioSource>();
            go.GetComponent<AudioSource>().clip = sound;
            go.GetComponent<AudioSource>().Play();

            go.AddComponent<DestroyAfterTime>();
            go.GetComponent<DestroyAfterTime>().Init();

        }
    }

}
