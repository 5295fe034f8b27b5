public enum ChemicalPotions
{
    GREEN,
    ORANGE,
    BROWN
}
