public enum CheckpointCheckTime
{
    Both,
    OnStartScene,
    OnCheckpointValueChanged
}
