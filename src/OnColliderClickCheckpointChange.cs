/*
 * On a pointer press on its 2D collider, runs every checkpoint changer on the same object, shows a
 * one-time text, then invokes OnReact for outside listeners.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(AbstractCheckpointChangeObject))]
[RequireComponent(typeof(Collider2D))]
public class OnColliderClickCheckpointChange : MonoBehaviour, IPointerDownHandler
{
    public delegate void VoidDelegate();
    public VoidDelegate OnReact;

    public string showTextOnClick_key;

    public void OnPointerDown(PointerEventData eventData)
    {
        // The changers are skipped when an OnColliderClickInventoryChange is on the same object.
        // ChangeCheckpoint below runs them in every case.
        if(GetComponent<OnColliderClickInventoryChange>() == null)
        {
            AbstractCheckpointChangeObject[] changers = GetComponents<AbstractCheckpointChangeObject>();

            foreach(var item in changers)
            {
                item.ChangeChekpoint();
            }
        }

        // The one-time flag is a PlayerPrefs entry named by the text key itself, and it is set
        // even when DialogPhrase.Say declines to speak. A DialogPhrase must be on this object
        // whenever the key is set.
        if(showTextOnClick_key != null && showTextOnClick_key != string.Empty && PlayerPrefs.GetInt(showTextOnClick_key) == 0)
        {
            GetComponent<DialogPhrase>().key = showTextOnClick_key;
            GetComponent<DialogPhrase>().Say();
            PlayerPrefs.SetInt(showTextOnClick_key, 1);
        }

        if(OnReact != null)
        {
            OnReact();
        }
    }

    /// <summary>
    /// Runs all changers on this object with no checks, for callers other than pointer input.
    /// </summary>
    public void ChangeCheckpoint()
    {
        AbstractCheckpointChangeObject[] changers = GetComponents<AbstractCheckpointChangeObject>();

        foreach(var item in changers)
        {
            item.ChangeChekpoint();
        }
    }
}
