/*
 * Makes a potion draggable: it shows dragSprite while dragged. On release it restores its sprite
 * and circle-casts with radius 0.75 at the mouse's world position, and every ChemicalSlot on the
 * hit collider is filled with this potion. Disabling the object also restores the normal sprite.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class PotionDragController : MonoBehaviour, IBeginColliderDrag, IEndColliderDrag
{
    [SerializeField]
    private Sprite dragSprite;
    [SerializeField]
    private ChemicalPotions potion;

    private Sprite normalSprite;
    SpriteRenderer sr;

    private void Awake()
    {
        sr = GetComponent<SpriteRenderer>();
        normalSprite = sr.sprite;
    }
    private void OnDisable()
    {
        sr.sprite = normalSprite;
    }

    public void OnBeginColliderDrag()
    {
        sr.sprite = dragSprite;
    }

    public void OnEndColliderDrag()
    {
        sr.sprite = normalSprite;

        var hit = Physics2D.CircleCast(Camera.main.ScreenToWorldPoint(Input.mousePosition), 0.75f, Vector2.zero);
        if (hit.collider != null)
        {
            var slots = hit.collider.gameObject.GetComponents<ChemicalSlot>();
            foreach (var item in slots)
            {
                item.Show(potion);
            }
        }
    }
}
