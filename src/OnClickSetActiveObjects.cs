/*
 * On pointer down, runs the OnPress delegate if set, then activates every object in the first list
 * and deactivates every object in the second.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
/// <summary>
/// Включает или отключает объекты при нажатии
/// </summary>
[RequireComponent(typeof(Collider2D))]
public class OnClickSetActiveObjects : MonoBehaviour, IPointerDownHandler
{
    [SerializeField]
    private List<GameObject> onClickActivateObjects;
    [SerializeField]
    private List<GameObject> onClickDisactivateObjects;

   public delegate void EmptyDelegate();

    public EmptyDelegate OnPress;
    public void OnPointerDown(PointerEventData eventData)
    {
        if(OnPress != null)
        {
            OnPress();
        }
        foreach (GameObject obj in onClickActivateObjects)
        {
            obj.SetActive(true);
        }

        // Deactivation runs last, so an object in both lists ends inactive.
        foreach (GameObject obj in onClickDisactivateObjects)
        {
            obj.SetActive(false);
        }
    }
}
