namespace GlobalScripts
{
    public enum Hints
    {
        PazzleBox,
        Schedule,
        CarPuzzle
    }
}
