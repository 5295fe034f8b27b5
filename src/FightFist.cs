/*
 * Clicking the fist plays its animation and sound, then after 0.07 s starts the criminal's
 * FightController.HitProcess as a coroutine on this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FightFist : MonoBehaviour
{
    public GameObject criminalGO;

    void OnMouseDown()
    {
        // Ignoring clicks while the animation plays limits hits to one per swing.
        if (!GetComponent<Animation>().isPlaying)
        {
            StartCoroutine(HitCriminal());
        }
    }

    IEnumerator HitCriminal()
    {
        GetComponent<Animation>().Play();
        GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.07f);

        StartCoroutine(criminalGO.GetComponent<FightController>().
            HitProcess());
    }
}
