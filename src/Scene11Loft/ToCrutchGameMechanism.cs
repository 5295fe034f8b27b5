/*
 * On start, calls OnPointerDown on the sibling OnClickSetActiveObjects with a made-up pointer
 * event, as if the object had been tapped.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Scene11Loft
{
    public class ToCrutchGameMechanism : MonoBehaviour
    {
        private void Start()
        {
            PointerEventData pointerData = new PointerEventData(EventSystem.current);
            GetComponent<OnClickSetActiveObjects>().OnPointerDown(pointerData);
        }
    }
}
