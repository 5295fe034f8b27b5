/*
 * Reacts to checkpoints of the active scene, using the local event and getter. The manager also
 * clears this event on scene unload, so subscriptions last only for the scene they were made in.
 * Release and OnDestroy unsubscribe when the quest singleton still exists.
 */
using UnityEngine;

public class LocalSceneCheckpointReactObject : AbstractCheckpointReactObject 
{
    void OnDestroy()
    {
        if(SimpleQuest.Instance != null)
        {
            SimpleQuest.Instance.Checkpoints.OnLocalSceneCheckpointChanged -= CheckpointChanged;
        }
    }

    protected override void Check()
    {
        React(SimpleQuest.Instance.Checkpoints.GetLocalSceneCheckPoint(key));
    }

    protected override void OnInit()
    {
        SimpleQuest.Instance.Checkpoints.OnLocalSceneCheckpointChanged += CheckpointChanged;
    }

    public override void Release()
    {
        if(SimpleQuest.Instance != null)
        {
            SimpleQuest.Instance.Checkpoints.OnLocalSceneCheckpointChanged -= CheckpointChanged;
        }
    }
}
