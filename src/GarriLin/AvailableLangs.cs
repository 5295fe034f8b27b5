namespace GarriLin
{
    public enum AvailableLangs
    {
        en,
        ru,
        de,
        es,
        pt,
        fr,
        cn
    }
}
