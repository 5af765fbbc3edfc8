/// <summary>
/// The game's ad placements. Each value is the index of its scene id in the list the ad network
/// preloads, so the order must match that list.
/// </summary>
public enum MyAdType
{
    banner广告,
    结算双倍奖励,
    界面切换弹窗,
    游戏内复活,
    奖励小额金币,
    随机升级任意一条属性,
}
