/*
 * Plays this object's default animation once and polls every frame until it ends. It then fires
 * onAction, advances the checkpoints on wireBare and wireInit, and switches itself off.
 * Scene11HintChangeController hooks RobotGamePowerOn onto onAction.
 */
using System;
using UnityEngine;

namespace Scene11Loft
{
    public class StripperReaction : MonoBehaviour
    {
        public GameObject wireInit;
        public GameObject wireBare;
        public Action onAction;

        Animation anim;

        private void Start()
        {
            anim = GetComponent<Animation>();
            anim.Play();
            StartCoroutine(StripperProcess());
        }

        System.Collections.IEnumerator StripperProcess()
        {
            while(anim.isPlaying)
            {
                yield return null;
            }

            if (onAction != null)
            {
                onAction();
            }

            wireBare.GetComponent<LocalSceneCheckpointChangeObject>().ChangeChekpoint();
            wireInit.GetComponent<LocalSceneCheckpointChangeObject>().ChangeChekpoint();
            gameObject.SetActive(false);
        }
    }
}
