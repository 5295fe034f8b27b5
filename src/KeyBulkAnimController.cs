/*
 * Plays this object's animation when "SafeKey" is removed from the inventory. The handler is
 * attached in Start and detached in OnDestroy, so it is not called after the object is gone.
 */
using UnityEngine;

public class KeyBulkAnimController : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        SimpleQuest.Instance.Inventory.OnItemRemoved += ShowAnimation;
    }

    void OnDestroy()
    {
        SimpleQuest.Instance.Inventory.OnItemRemoved -= ShowAnimation;
    }

    public void ShowAnimation(string key)
    {
        if (key == "SafeKey")
        {
            GetComponent<Animation>().Play();
        }
    }
}
