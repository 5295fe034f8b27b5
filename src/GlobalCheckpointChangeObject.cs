/*
 * Writes its configured key and value as a global checkpoint, and does nothing when the key is
 * null or empty.
 */
using UnityEngine;

public class GlobalCheckpointChangeObject : AbstractCheckpointChangeObject 
{
    public override void ChangeChekpoint()
    {
        if(string.IsNullOrEmpty(key))
        { 
            return; 
        }

        SimpleQuest.Instance.Checkpoints.SetGlobalCheckpoint(key, value);
    }
}
