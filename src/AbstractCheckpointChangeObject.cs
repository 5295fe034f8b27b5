using UnityEngine;
using Custom;

public abstract class AbstractCheckpointChangeObject : MonoBehaviour 
{
    public string key;
    public bool value;

    /// <summary>
    /// Sets the checkpoint with preferred key and value
    /// </summary>
    public abstract void ChangeChekpoint();
}
