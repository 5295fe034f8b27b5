/*
 * When an item is used on this object, a matching item key runs every checkpoint changer on the
 * object, optionally says a follow-up phrase and raises OnReact. A wrong item on a door object
 * gives a generic reply instead.
 */
using UnityEngine;

public class OnReactWithItemCheckpointChange : MonoBehaviour, IItemReactable
{
    public delegate void ReactWithItemAction();
    public event ReactWithItemAction OnReact;

    public string itemKey;
    public string dialogAfterUsage_key;
    public bool doorObject;

    public void ReactWithItem(string itemKey)
    {
        // The itemKey argument must not be null, since Equals is called on it.
        if(itemKey.Equals(this.itemKey))
        {
            AbstractCheckpointChangeObject[] changers = GetComponents<AbstractCheckpointChangeObject>();

            foreach(var item in changers)
            {
                item.ChangeChekpoint();
            }

            // A non-empty dialog key is written into the DialogPhrase before Say, so that
            // component must exist whenever the key is set.
            if(dialogAfterUsage_key != null && dialogAfterUsage_key != string.Empty)
            {
                GetComponent<DialogPhrase>().key = dialogAfterUsage_key;
                GetComponent<DialogPhrase>().Say();
            }

            if(OnReact != null)
            {
                OnReact();
            }
        }
        else if(doorObject && itemKey.Contains("Key"))
        {
            // Only door objects give this reply, and only for items whose key contains "Key", for
            // example "Key6" used on a door expecting another key.
            GlobalScripts.GlobalSayPhrase.Instance.SayPhrase("KeyNotFits");
        }
    }
}
