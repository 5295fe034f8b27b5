/*
 * Keeps one AudioSource for background music behind a static Instance, so scenes can start, switch
 * or stop the track. The first instance to wake becomes Instance; later ones still fetch their own
 * AudioSource but cannot be reached through it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GlobalScripts
{
    public class BackgroundMusicController : MonoBehaviour
    {
        public static BackgroundMusicController Instance;

        /// <summary>
        /// AudioSource фоновой музыки
        /// </summary>
        private AudioSource aSource;

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            aSource = GetComponent<AudioSource>();
        }

        public void PlayMusic()
        {
            if (aSource.clip != null)
            {
                aSource.Play();
            }
        }

        public void PlayMusic(AudioClip clip)
        {
            // Skips a null clip and the clip already set, so loading a scene with the same track
            // does not restart it.
            if (aSource.clip != clip && clip != null)
            {
                if (aSource.isPlaying)
                {
                    aSource.Stop();
                }
                aSource.clip = clip;
                aSource.Play();
            }
        }

        public void StopMusic()
        {
            if (aSource.isPlaying)
            {
                aSource.Stop();
            }
        }
    }
}
