/*
 * Displays one inventory item in a slot and sets up the slot's combining behaviour from that item.
 * For a combinable item, UpdateItem sets the OnReactWithItemInventoryChange key to the partner
 * item. It also configures three InventoryChangeObject components: remove this item, remove the
 * partner, and add the result. When this slot is dropped onto a slot whose item key matches the
 * partner key, the reaction runs those three changes. Non-combinable items get empty keys, which
 * InventoryChangeObject skips.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
[RequireComponent(typeof(UIDragableElement))]
[RequireComponent(typeof(OnReactWithItemInventoryChange))]
[RequireComponent(typeof(InventoryChangeObject))]
[RequireComponent(typeof(UIItemOnDropReactionWithUIItem))]
[RequireComponent(typeof(UIItemOnEndDragReactionWithCollider))]
public class UIItem : MonoBehaviour
{
    private Image img;

    private OnReactWithItemInventoryChange reactWithItem;

    private List<InventoryChangeObject> inventoryChangeObjects;

    public InventoryItem item;

    public Vector3 startPos;

    private void Awake()
    {   
        // Records the layout position once; UIInventory restores it when it refills the slot.
        startPos = transform.localPosition;
    }

    public void UpdateItem()
    {
        if (item != null)
        {
            // Components are fetched on first use rather than in Awake, because UIInventory calls
            // UpdateItem before activating the slot.
            if (img == null) img = GetComponent<Image>();
            img.sprite = item.Icon;

            if (reactWithItem == null) reactWithItem = GetComponent<OnReactWithItemInventoryChange>();
            if (inventoryChangeObjects == null)
            {
                inventoryChangeObjects = new List<InventoryChangeObject>(GetComponents<InventoryChangeObject>());
                // Tops the list up to three components, one per combine step; the required
                // InventoryChangeObject supplies the first.
                while (inventoryChangeObjects.Count < 3)
                {
                    inventoryChangeObjects.Add(gameObject.AddComponent<InventoryChangeObject>());
                }
            }

            if (item.CanCombine)
            {
                reactWithItem.itemKey = item.CombineItemKey;
                inventoryChangeObjects[0].action = InventoryItemAction.REMOVE;
                inventoryChangeObjects[1].action = InventoryItemAction.REMOVE;
                inventoryChangeObjects[2].action = InventoryItemAction.ADD;
                inventoryChangeObjects[0].key = item.Key;
                inventoryChangeObjects[1].key = item.CombineItemKey;
                inventoryChangeObjects[2].key = item.ResultItemKey;
            }
            else
            {
                // With empty keys every change is skipped. Actions left over from a previous
                // combinable item remain set but have no effect.
                reactWithItem.itemKey = string.Empty;
                inventoryChangeObjects[0].key = string.Empty;
                inventoryChangeObjects[1].key = string.Empty;
                inventoryChangeObjects[2].key = string.Empty;
            }

            // Pins the top and bottom edges to the anchors while keeping the horizontal offsets.
            GetComponent<RectTransform>().offsetMin = new Vector2(GetComponent<RectTransform>().offsetMin.x, 0);
            GetComponent<RectTransform>().offsetMax = new Vector2(GetComponent<RectTransform>().offsetMax.x, 0);
        }
    }
}
