/*
 * Mirrors the player's inventory into the UIItem slots among its children, filling them in order
 * with owned items and hiding the rest. It rebuilds on InventoryManager's OnItemAdded and
 * OnItemRemoved, but only while no slot is being dragged. Each slot's end of drag also triggers a
 * rebuild, so a change made during a drag appears once the drag ends. The slot array is first
 * filled by PopulateInventory in Start, so the other methods that loop over it need Start to have
 * run.
 */
using Custom;
using UnityEngine;
using UnityEngine.UI;

public class UIInventory : MonoBehaviour
{
    private UIItem[] itemsSlots;

    private Vector3 startPos;

    public GameObject itemPickEffect;

    public static UIInventory Instance;

    void Awake()
    {
        if (Instance == null) Instance = this;
    }

    public void DisableItemSlots()
    {
        foreach (var slot in itemsSlots)
        {
            slot.gameObject.SetActive(false);
        }
    }

    // Use this for initialization
    void Start()
    {
        PopulateInventory();

        SimpleQuest.Instance.Inventory.OnItemAdded += OnItemAdded;
        SimpleQuest.Instance.Inventory.OnItemRemoved += OnItemRemoved;
    }

    void PopulateInventory()
    {
        // The drag hook is attached only on the first call, so each slot gets one OnEndDragging
        // subscription.
        if (itemsSlots == null)
        {
            itemsSlots = GetComponentsInChildren<UIItem>(true);

            foreach (var slot in itemsSlots)
            {
                slot.gameObject.GetComponent<UIDragableElement>().OnEndDragging += () => { PopulateInventory(); };
            }
        }

        // Slots are gathered again on every call, in hierarchy order, including inactive ones.
        itemsSlots = GetComponentsInChildren<UIItem>(true);
        var playerHaveItems = SimpleQuest.Instance.Inventory.GetAllItemsInPlayerInventory();

        if (itemsSlots != null)
        {
            int i = 0;
            // Example: with 5 slots and 3 owned items, slots 0 to 2 are filled and the second loop
            // hides slots 3 and 4. If there are more items than slots, the extra items get no
            // slot.
            for (; i< itemsSlots.Length && i<playerHaveItems.Count; i++)
            {
                itemsSlots[i].item = playerHaveItems[i];
                itemsSlots[i].UpdateItem();

                itemsSlots[i].gameObject.SetActive(true);
                // Moves the slot back to the position UIItem recorded in Awake.
                itemsSlots[i].transform.localPosition = itemsSlots[i].startPos;
                
            }

            for (; i < itemsSlots.Length; i++)
            {
                itemsSlots[i].gameObject.SetActive(false);
            }
        }
    }

    void OnItemAdded(string itemKey)
    {
        bool result = true;
        foreach (var slot in itemsSlots)
        {
            // Rebuilding is skipped if any slot is mid-drag; that slot's OnEndDragging hook
            // rebuilds afterwards.
            result &= !slot.gameObject.GetComponent<UIDragableElement>().IsDragging;
        }

        if (result)
        {
            PopulateInventory();
        }
    }

    void OnItemRemoved(string itemKey)
    {
        bool result = true;
        foreach (var slot in itemsSlots)
        {
            result &= !slot.gameObject.GetComponent<UIDragableElement>().IsDragging;
        }

        if (result)
        {
            PopulateInventory();
        }
    }

    void OnDestroy()
    {
        if (SimpleQuest.Instance != null)
        {
            SimpleQuest.Instance.Inventory.OnItemAdded -= OnItemAdded;
            SimpleQuest.Instance.Inventory.OnItemRemoved -= OnItemRemoved;
        }
    }

    public UIItem[] GetAllItemsSlots()
    {
        return itemsSlots;
    }

    public void RemoveItemsFromSlots ()
    {
        for (int i = 0; i < itemsSlots.Length; i++)
        {
            // Only hides the slots; their item references stay until the next PopulateInventory.
            itemsSlots[i].gameObject.SetActive(false);
        }

    }
}
