/*
 * Waits exitTime seconds, 3 by default, after Start, then triggers the attached
 * OnClickSetActiveObjects press with a synthetic pointer event, as if the player had clicked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class ScreamerDelayExit : MonoBehaviour
{
    [SerializeField]
    private float exitTime = 3f;

    private void Start()
    {
        StartCoroutine(ShowScreamerProcess());
    }

    private IEnumerator ShowScreamerProcess()
    {
        yield return new WaitForSeconds(exitTime);
        GetComponent<OnClickSetActiveObjects>().OnPointerDown(new PointerEventData(EventSystem.current));
    }
}
