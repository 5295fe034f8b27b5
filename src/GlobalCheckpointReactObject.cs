/*
 * Reacts to global checkpoints. OnInit subscribes to the global change event, Check applies the
 * stored global flag for key, and Release and OnDestroy unsubscribe. The null check on the quest
 * singleton covers teardown after it is gone.
 */
using UnityEngine;

public class GlobalCheckpointReactObject : AbstractCheckpointReactObject 
{
    void OnDestroy()
    {
        if(SimpleQuest.Instance != null)
        {
            SimpleQuest.Instance.Checkpoints.OnGlobalCheckpointChanged -= CheckpointChanged;
        }
    }

    protected override void Check()
    {
        React(SimpleQuest.Instance.Checkpoints.GetGlobalCheckPoint(key));
    }

    protected override void OnInit()
    {
        SimpleQuest.Instance.Checkpoints.OnGlobalCheckpointChanged += CheckpointChanged;
    }

    public override void Release()
    {
        if(SimpleQuest.Instance != null)
        {
            SimpleQuest.Instance.Checkpoints.OnGlobalCheckpointChanged -= CheckpointChanged;
        }
    }
}
