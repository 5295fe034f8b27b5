/*
 * When the reported item key equals itemKey, applies every InventoryChangeObject on the object and
 * then invokes onReactWithItem.
 */
using Custom;
using UnityEngine;

[RequireComponent(typeof(InventoryChangeObject))]
public class OnReactWithItemInventoryChange : MonoBehaviour, IItemReactable
{
    public string itemKey;

    public delegate void EmptyDelegate();
    public EmptyDelegate onReactWithItem;

    public void ReactWithItem(string itemKey)
    {
        // The parameter shadows the field: this.itemKey is the configured key, and the incoming
        // key must not be null.
        if (itemKey.Equals(this.itemKey))
        {
            foreach(var item in GetComponents<InventoryChangeObject>())
            {
                item.ChangeInventory();
            }
            if (onReactWithItem != null)
            {
                onReactWithItem();
            }
        }
    }
}
