namespace Scene13Cell
{
    public enum Knobs
    {
        Left,
        Right
    }
}
