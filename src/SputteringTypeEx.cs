/// <summary>
/// How a hit spreads to the monsters near it: not at all, the damage split evenly, or full damage
/// to the one hit and the rest shared by the others.
/// </summary>
public enum SputteringTypeEx
{
    None,
    Average,
    sputtering,
}
