/*
 * Plays the plank animations and their falling sounds. A reaction on planks1 animates planks2, and
 * a reaction on planks2 animates planks1, each followed by four fall sounds half a second apart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Scene2HouseMainDoor
{
    public class PlanksAnimController : MonoBehaviour
    {
        public GameObject planks1;
        public GameObject planks2;

        public AudioClip fallSound;

        // Use this for initialization
        void Start()
        {
            // The handlers are crossed: each plank's OnReact plays the other plank's animation.
            planks1.GetComponent<OnReactWithItemCheckpointChange>().OnReact += ShowPlanks2Anim;
            planks2.GetComponent<OnReactWithItemCheckpointChange>().OnReact += ShowPlanks1Anim;
        }

        public void ShowPlanks1Anim()
        {
            planks1.GetComponent<Animation>().Play();
            StartCoroutine(AudioProcess());
        }

        public void ShowPlanks2Anim()
        {
            planks2.GetComponent<Animation>().Play();
            StartCoroutine(AudioProcess());
        }

        IEnumerator AudioProcess()
        {
            // Sounds play at 0.5, 1.0, 1.5 and 2.0 seconds after the animation starts; the last
            // wait only ends the coroutine.
            yield return new WaitForSeconds(0.5f);
            PlaySound(fallSound);
            yield return new WaitForSeconds(0.5f);
            PlaySound(fallSound);
            yield return new WaitForSeconds(0.5f);
            PlaySound(fallSound);
            yield return new WaitForSeconds(0.5f);
            PlaySound(fallSound);
            yield return new WaitForSeconds(0.5f);
        }

        public void PlaySound(AudioClip sound)
        {
            // Every call makes a new GameObject with its own AudioSource, so overlapping sounds do
            // not cut each other off.
            GameObject source = new GameObject();

            source.AddComponent<AudioSource>();
            source.GetComponent<AudioSource>().clip = sound;
            source.GetComponent<AudioSource>().Play();
        }
    }
}
