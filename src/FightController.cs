/*
 * Swaps the criminal's sprite on each hit and steps through the sprite sets. Once the last stage
 * is reached, it loads a scene through the parent's SceneLoadByName.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FightController : MonoBehaviour
{
    public Sprite[] crimeIdleSprites;
    public Sprite[] crimeHitSprites;

    int spriteNumber;

    int iterationIndex;

    public IEnumerator HitProcess()
    {
        GetComponent<SpriteRenderer>().sprite =
            crimeHitSprites[spriteNumber];

        yield return new WaitForSeconds(0.1f);

        GetComponent<SpriteRenderer>().sprite =
            crimeIdleSprites[spriteNumber];

        // Each stage takes six hits: spriteNumber rises when iterationIndex reaches 6. It
        // therefore reaches 6 after 36 hits, and the 37th hit takes the else branch, so both
        // arrays need at least 7 sprites.
        if (spriteNumber < 6)
        {
            iterationIndex++;

            if (iterationIndex >= 6)
            {
                spriteNumber++;
                iterationIndex = 0;
            }
        }
        else
        {
            GetComponent<SpriteRenderer>().sprite =
                crimeHitSprites[spriteNumber];

            transform.parent.GetComponent<SceneLoadByName>().Load();
        }
    }
}
