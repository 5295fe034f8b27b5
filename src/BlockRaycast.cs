/*
 * An empty pointer-down handler, so presses on this object stop here.
 */
using UnityEngine;
using UnityEngine.EventSystems;
 public class BlockRaycast : MonoBehaviour, IPointerDownHandler {

    public void OnPointerDown(PointerEventData eventData)
    {
    }
}
