/*
 * When the inventory-change reaction fires, a coroutine waits 0.6 seconds and then changes the
 * checkpoint on auxiliaryObject, so the checkpoint changes a little after the reaction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MatchesAppearingAnimation : MonoBehaviour {
    public GameObject auxiliaryObject;
	// Use this for initialization
	void Start () {
        GetComponent<OnReactWithItemInventoryChange>().onReactWithItem += StartAppearingAnimation;
	}

    public void StartAppearingAnimation()
    {
        StartCoroutine(AnimationProcess());
    }

    IEnumerator AnimationProcess()
    {
        yield return new WaitForSeconds(0.6f);
        auxiliaryObject.GetComponent<LocalSceneCheckpointChangeObject>().ChangeChekpoint();
    }
}
