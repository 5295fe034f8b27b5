/*
 * Holds the list of every item in the game. Which items the player owns is tracked separately, as
 * per-key progress flags stored through Utils under the "ITEMS_" prefix. Adding an item checks
 * that the key is in the list, sets its flag, raises OnItemAdded and then calls the
 * onItemAddedHintChange delegate. Removing clears the flag and raises OnItemRemoved.
 * Player-inventory queries walk the list in serialized order and keep the items whose flag is set.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Collections.ObjectModel;
using Custom;

public class InventoryManager : MonoBehaviour
{
    private const string PREFIX_FOR_SERIALIZATION = "ITEMS_";

    public AudioClip defaultPickupSound;

    [SerializeField]
    private List<InventoryItem> items;

    public VoidDelegate onItemAddedHintChange;

    /// <summary>
    /// Starts with an empty lambda, so the event can be invoked without a null check.
    /// </summary>
    public event Action<string> OnItemAdded = (a) => { };

    public event Action<string> OnItemRemoved = (a) => { };

    /// <summary>
    /// Always must be called !! (call it in SimpleQuest)
    /// </summary>
    public void Init()
    { }

    public InventoryItem GetItemByKey(string key)
    {
        // Returns null when no item matches. Equals is called on key, so key must not be null.
        return items.FirstOrDefault(x => key.Equals(x.Key));
    }

    /// <summary>
    /// Return all existing items in game 
    /// </summary>
    public ReadOnlyCollection<InventoryItem> GetAllExistingItems()
    {
        return items.AsReadOnly();
    }

    /// <summary>
    /// Return all items that player has in inventory
    /// </summary>
    public List<InventoryItem> GetAllItemsInPlayerInventory()
    {
        var res = new List<InventoryItem>();
        foreach (var item in items)
        {
            // The result follows the serialized order of items, and UIInventory fills its slots in
            // that order.
            if (PlayerHasItem(item.Key))
                res.Add(item);
        }
        return res;
    }

    public bool PlayerHasItem(string key)
    {
        return Utils.GetProgressFlag(key, PREFIX_FOR_SERIALIZATION);
    }

    public void AddItemToPlayerInventory(string key)
    {
        // Unknown keys are only logged as errors; no flag is set.
        if (items.Any(x => key.Equals(x.Key)))
        {
            Utils.SetProgressFlag(key, PREFIX_FOR_SERIALIZATION, true);
            Debug.Log(key + "was added to player inventory");
            OnItemAdded(key);
            if (onItemAddedHintChange != null)
            {
                onItemAddedHintChange(key);
            }
        }
        else
            Debug.LogError("Item not found in InventoryManager");
    }

    public void RemoveItemFromPlayerInventory(string key)
    {
        // Unlike adding, this does not check that the key is known or currently owned, and
        // OnItemRemoved fires either way.
        Utils.SetProgressFlag(key, PREFIX_FOR_SERIALIZATION, false);
        Debug.Log(key + "was removed to player inventory");
        OnItemRemoved(key);
    }

    public void RemoveAllItems()
    {
        // Takes a snapshot first, so clearing flags during the loop does not change what is being
        // iterated.
        var allItems = GetAllItemsInPlayerInventory();
        foreach (var item in allItems)
        {
            RemoveItemFromPlayerInventory(item.Key);
        }
    }

    public delegate void VoidDelegate(string key);
}
