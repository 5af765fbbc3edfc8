/// <summary>
/// Kind of a drop: gem, no drop, hero, or one of the pickups GameScene.CreateItem equips.
/// </summary>
public enum ItemType
{
    gold,
    nothing,
    Player,
    AttackSpeed,
    BoomItem,
    Freeze,
    Hp,
    hudun,
    jinbi,
    chitie,
    baoxiang,
}
