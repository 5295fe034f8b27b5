public enum LockCellState
{
    LOCK,
    STOP,
    MOVE
}
