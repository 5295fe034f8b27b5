/*
 * When the used item's key matches itemKey, makes this object's DialogPhrase components speak: all
 * of them if dialogKey is empty, otherwise only those with that key. Non-matching items are
 * ignored.
 */
using UnityEngine;

[RequireComponent(typeof(DialogPhrase))]
public class OnReactWithItemSayPhrase : MonoBehaviour, IItemReactable
{
    public string itemKey;
    public string dialogKey;

    public void ReactWithItem(string itemKey)
    {
        if (itemKey.Equals(this.itemKey))
        {
            if (string.IsNullOrEmpty(dialogKey))
            {
                foreach (DialogPhrase item in GetComponents<DialogPhrase>())
                {
                    item.Say();
                }
            }
            else
            {
                foreach (DialogPhrase item in GetComponents<DialogPhrase>())
                {
                    if (item.key == dialogKey)
                    {
                        item.Say();
                    }
                }
            }
        }
    }
}
