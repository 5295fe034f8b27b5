/*
 * On a pointer press, makes this object's DialogPhrase components speak: all of them when
 * dialogKey is empty, otherwise only those whose key equals dialogKey.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(DialogPhrase))]
[RequireComponent(typeof(Collider2D))]
public class OnColliderClickSayPhrase : MonoBehaviour, IPointerDownHandler
{
    public string dialogKey;

    public void OnPointerDown(PointerEventData eventData)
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
