/*
 * Plays its Animation on Start and waits frame by frame until it stops. It then fires onAction,
 * advances the checkpoints of the bare wire and the wire with chuck, and deactivates itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Scene11Loft
{
    public class ChuckReaction : MonoBehaviour
    {
        public Action onAction;
        public GameObject wireWithChuck;
        public GameObject wireBare;
        private Animation anim;

        private void Start()
        {
            anim = GetComponent<Animation>();
            anim.Play();
            StartCoroutine(ChuckProcess());
        }

        private IEnumerator ChuckProcess()
        {
            while (anim.isPlaying)
            {
                yield return null;
            }
            // onAction may be unset; the checkpoint changes run either way.
            if (onAction != null) onAction();
            wireBare.GetComponent<LocalSceneCheckpointChangeObject>().ChangeChekpoint();
            wireWithChuck.GetComponent<LocalSceneCheckpointChangeObject>().ChangeChekpoint();
            gameObject.SetActive(false);
        }
    }
}
