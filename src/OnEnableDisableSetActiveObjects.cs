/*
 * On enable and on disable, switches two lists each: the first list is activated and the second
 * deactivated, with null entries skipped.
 */
using System.Collections.Generic;
using UnityEngine;

public class OnEnableDisableSetActiveObjects : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> onEnableActivateObjects;
    [SerializeField]
    private List<GameObject> onEnableDisactivateObjects;

    [SerializeField]
    private List<GameObject> onDisableActivateObjects;
    [SerializeField]
    private List<GameObject> onDisableDisactivateObjects;

    void OnEnable()
    {
        foreach (GameObject obj in onEnableActivateObjects)
        {
            if (obj != null)
            {
                obj.SetActive(true);
            }
        }

        // The deactivate list runs after the activate list, so an object listed in both ends
        // inactive.
        foreach (GameObject obj in onEnableDisactivateObjects)
        {
            if (obj != null)
            {
                obj.SetActive(false);
            }
        }
    }

    void OnDisable()
    {
        foreach (GameObject obj in onDisableActivateObjects)
        {
            if (obj != null)
            {
                obj.SetActive(true);
            }
        }

        // Same order on disable: anything in both of these lists ends inactive.
        foreach (GameObject obj in onDisableDisactivateObjects)
        {
            if (obj != null)
            {
                obj.SetActive(false);
            }
        }
    }
}
