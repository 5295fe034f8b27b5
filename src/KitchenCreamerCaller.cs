/*
 * Fires the attached OnClickSetActiveObjects press once on Start, only the first time, by passing
 * a synthetic pointer event and then setting KitchenScreamerPlayed to 1 in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class KitchenCreamerCaller : MonoBehaviour
{
    private void Start()
    {
        if (PlayerPrefs.GetInt("KitchenScreamerPlayed") == 0)
        {
            PointerEventData pointerEventData = new PointerEventData(EventSystem.current);
            GetComponent<OnClickSetActiveObjects>().OnPointerDown(pointerEventData);
            PlayerPrefs.SetInt("KitchenScreamerPlayed", 1);
        }        
    }
}
