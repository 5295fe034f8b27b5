/*
 * When a drag ends, casts a 0.75-radius circle at the cursor's world position. If the hit object
 * has a ScorpionSlot, that slot shows its sprite and this dragged object turns off.
 */
using UnityEngine;

public class ScorpionDragController : MonoBehaviour, IEndColliderDrag
{
    public void OnEndColliderDrag()
    {
        // A zero direction makes the cast find only colliders overlapping the start circle.
        // CircleCast returns only the first hit, so a non-slot collider there blocks the drop even
        // if a slot also overlaps.
        var hit = Physics2D.CircleCast(Camera.main.ScreenToWorldPoint(Input.mousePosition), 0.75f, Vector2.zero);
        
        if (hit.collider != null)
        {
            var scorpionSlot = hit.collider.gameObject.GetComponent<ScorpionSlot>();
            
            if (scorpionSlot != null)
            {
                scorpionSlot.Show();
                gameObject.SetActive(false);
            }
        }
    }
}
