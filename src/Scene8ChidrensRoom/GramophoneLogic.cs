/*
 * Each click moves the gramophone to its next state: song one, then song two, then back to the
 * level's background music. A coroutine plays each song through BackgroundMusicController and
 * restores the level music after the clip's length.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GlobalScripts;

namespace Scene8ChidrensRoom
{
	public class GramophoneLogic : MonoBehaviour {

		public AudioClip music1;
		public AudioClip music2;

		private int musicNumber=0;
		private AudioSource source;
		Coroutine musicCoroutine;
		// Use this for initialization
		void Start () {
            source = GetComponent<AudioSource>();
        }
	
		void OnMouseDown()
        {
            // Without this stop, the first song's timer would bring back the level music in the
            // middle of the second song.
            if (musicCoroutine != null)
            {
                StopCoroutine(musicCoroutine);
            }
            switch (musicNumber)
            {
                case 0:
                    musicCoroutine=StartCoroutine(MusicProcess(music1));
                    musicNumber++;
                    GlobalSayPhrase.Instance.SayPhrase("Scene8Vinyl_Song1");
                    break;
                case 1:
                    musicCoroutine=StartCoroutine(MusicProcess(music2));
                    musicNumber++;
                    GlobalSayPhrase.Instance.SayPhrase("Scene8Vinyl_Song2");
                    break;
                case 2:
                    // Also stops and clears this object's own AudioSource.
                    source.Stop();
                    source.clip = null;
                    musicNumber = 0;
                    BackgroundMusicController.Instance.PlayMusic(Camera.main.GetComponent<LevelBackgroundMusic>().clip);
                    break;
                default:
                    break;
            }
        }

        IEnumerator MusicProcess(AudioClip clip)
        {
            BackgroundMusicController.Instance.PlayMusic(clip);
	        // Waits the clip's full length, for example 120 seconds for a two-minute clip.
	        yield return new WaitForSeconds(clip.length);
            BackgroundMusicController.Instance.PlayMusic(Camera.main.GetComponent<LevelBackgroundMusic>().clip);
        }

    }
}
