public enum CheckpointReactType
{
    EnableWhenTrueDisableWhenFalse,
    DisableWhenTrueEnableWhenFalse,
    OnlyEnableWhenTrue,
    OnlyDisableWhenFalse,
    OnlyEnableWhenFalse,
    OnlyDisableWhenTrue
}
