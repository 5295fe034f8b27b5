/*
 * Keeps a single UIInstance: the first Awake claims the static Instance, and any later copy
 * destroys its own GameObject.
 */
using UnityEngine;

public class UIInstance : MonoBehaviour
{
    public static UIInstance Instance;
    
    void Awake()
    {
        if (Instance == null) Instance = this;
        else Destroy(gameObject);
    }
}
