/*
 * When a dragged object is dropped on this slot, passes this slot's item key to every
 * IItemReactable on the dragged object. Drops with no dragged object are ignored.
 */
using Custom;
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(UIItem))]
public class UIItemOnDropReactionWithUIItem : MonoBehaviour, IDropHandler
{
    private UIItem item;

    private void Awake()
    {
        item = GetComponent<UIItem>();
    }

    public void OnDrop(PointerEventData eventData)
    {
        GameObject go = eventData.pointerDrag;

        if (go == null)
        {
            return;
        }

        // Each reactable compares the key itself; OnReactWithItemInventoryChange acts only on a
        // match with its configured key.
        foreach(var reactable in go.GetComponents<IItemReactable>())
        {
            reactable.ReactWithItem(item.item.Key);
        }
    }
}
