/*
 * While this object is enabled, starting a drag on any inventory slot closes the inventory.
 * OnEnable subscribes and OnDisable unsubscribes the same method on the same slots, so the
 * subscriptions stay paired across enable cycles.
 */
using UnityEngine;

namespace Scene6_1Basement
{
    public class Scene6_1OnDragInventoryAnimation : MonoBehaviour
    {
        private void OnEnable()
        {
            Debug.Log("OnEnable");
            // The slot array is fetched again on each call, so only slots that exist at that
            // moment are subscribed.
            UIItem[] itemSlots = UIInventory.Instance.GetAllItemsSlots();
            foreach (UIItem item in itemSlots)
            {
                item.gameObject.GetComponent<UIDragableElement>().onBeginDrag += 
                    InventoryAnimationController.Instance.CloseInventory;
            }
        }

        private void OnDisable()
        {
            Debug.Log("OnDisable");
            UIItem[] itemSlots = UIInventory.Instance.GetAllItemsSlots();
            foreach (UIItem item in itemSlots)
            {
                // Removing the same method group matches the earlier subscription by target and
                // method, so it is removed cleanly.
                item.gameObject.GetComponent<UIDragableElement>().onBeginDrag -= 
                    InventoryAnimationController.Instance.CloseInventory;
            }
        }
    }
}
