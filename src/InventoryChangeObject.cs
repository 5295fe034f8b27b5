/*
 * Adds or removes the item named by key in the player inventory, according to action. Afterwards
 * it closes an open inventory unless this object also carries UIItemOnDropReactionWithUIItem,
 * which every UIItem slot requires.
 */
using System;
using UnityEngine;

public class InventoryChangeObject : MonoBehaviour
{
    public string key;

    public InventoryItemAction action;

    public void ChangeInventory()
    {
        // A null or empty key skips the change, but the inventory-closing check below still runs.
        if (!String.IsNullOrEmpty(key))
        {
            switch (action)
            {
                case InventoryItemAction.ADD:
                    SimpleQuest.Instance.Inventory.AddItemToPlayerInventory(key);
                    break;
                case InventoryItemAction.REMOVE:
                    SimpleQuest.Instance.Inventory.RemoveItemFromPlayerInventory(key);
                    break;
            }
        }
        if (InventoryAnimationController.Instance.invOpened && GetComponent<UIItemOnDropReactionWithUIItem>() == null)
            InventoryAnimationController.Instance.CloseInventory();
    }
}
