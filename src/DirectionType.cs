/// <summary>
/// Heading of a chain along one axis; None when there is no movement.
/// </summary>
public enum DirectionType
{
    Up,
    Down,
    Left,
    Right,
    None,
}
