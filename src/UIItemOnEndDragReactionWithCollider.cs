using UnityEngine;

[RequireComponent(typeof(UIItem))]
public class UIItemOnEndDragReactionWithCollider : MonoBehaviour, IBeforeEndDrag
{
    private UIItem item;

    private void Awake()
    {
        item = GetComponent<UIItem>();
    }

    public void BeforeEndDrag()
    {
        RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

        if (hit.collider == null)
        {
            return;
        }

        foreach (var reactable in hit.collider.gameObject.GetComponents<IItemReactable>())
        {
            reactable.ReactWithItem(item.item.Key);
        }
    }
}
