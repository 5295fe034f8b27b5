/*
 * Marks a slot as filled or empty by switching its SpriteRenderer and IsScorpionInSlot together.
 * The renderer is fetched on first use, so Show and Hide work whenever they are called, and
 * RequireComponent ensures that renderer exists.
 */
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
[RequireComponent(typeof(SpriteRenderer))]
public class ScorpionSlot : MonoBehaviour
{
    public bool IsScorpionInSlot { get; private set; }

    private SpriteRenderer sr;

    public void Show()
    {
        if (sr == null)
        {
            sr = GetComponent<SpriteRenderer>();
        }

        sr.enabled = true;
        IsScorpionInSlot = true;
    }

    public void Hide()
    {
        if (sr == null)
        {
            sr = GetComponent<SpriteRenderer>();
        }

        sr.enabled = false;
        IsScorpionInSlot = false;
    }
}
