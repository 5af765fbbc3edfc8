/*
 * Each class is a plain bag of public auto-properties that LitJson's JsonMapper fills from JSON,
 * or writes to it, by property name, so renaming a property changes its JSON key. Every request
 * starts with TagType and names a player, and every response carries TagType and a ResponseCode.
 * Coins, levels and counts travel as decimal text, and the code that uses them has to parse them.
 */
using System.Collections.Generic;

// Requests and responses of the game server, one pair per HttpManager request. Every value is a
// string, as LitJson reads and writes them; heroes travel as SaveData_Hero.
namespace Common
{
    //用户登陆 1001
    public class HerosDataRequest
    {
        public string TagType { get; set; }
        /// <summary>
        /// Requests 1001 and 1004 send the player under the key Id, while the other four requests
        /// use PlayerId.
        /// </summary>
        public string Id { get; set; }
    }

    public class HeroDataResponse
    {
        public string TagType { get; set; }
        public string ResponseCode { get; set; }
        public string PlayerId { get; set; }
        public string Coin { get; set; }
        public string Jewel { get; set; }
        /// <summary>
        /// When the JSON has no such key, the list stays null rather than empty.
        /// </summary>
        public List<SaveData_Hero> HerosList { get; set; }
        public string FangYuZhao_Level { get; set; }
        public string GongJiJiaSu_Level { get; set; }
        public string BingDong_Level { get; set; }
        public string XuePing_Level { get; set; }
        public string ZhaDan_Level { get; set; }
        public string CiTie_Level { get; set; }
        public string BaoXiang_Level { get; set; }
        public string MapMaxLevel { get; set; }
    }

    //离开地图 1004
    public class ExitMapRequest
    {
        public string TagType { get; set; }
        public string Id { get; set; }
        public string HeroId { get; set; }
        public string AddJewel { get; set; }
        public string AddKillCount { get; set; }
    }

    public class ExitMapResponse
    {
        public string TagType { get; set; }
        public string ResponseCode { get; set; }
        public string Jewel { get; set; }
        /// <summary>
        /// The exit, level-up and star-up answers each carry a single SaveData_Hero, not the
        /// roster.
        /// </summary>
        public SaveData_Hero KillCountHero { get; set; }
    }

    //英雄升级 1003
    public class HeroLevelUpRequest
    {
        public string TagType { get; set; }
        public string PlayerId { get; set; }
        public string HeroId { get; set; }
    }

    public class HeroLevelUpResponse
    {
        public string TagType { get; set; }
        public string ResponseCode { get; set; }
        public SaveData_Hero LevelUpHero { get; set; }
    }

    //英雄升星 1005
    public class HeroStarUpRequest
    {
        public string TagType { get; set; }
        public string PlayerId { get; set; }
        public string HeroId { get; set; }
    }

    public class HeroStarUpResponse
    {
        public string TagType { get; set; }
        public string ResponseCode { get; set; }
        public SaveData_Hero StarUpHero { get; set; }
    }

    //道具升级 1006
    public class ItemLevelUpRequest
    {
        public string TagType { get; set; }
        public string PlayerId { get; set; }
        public string LevelUpItemId { get; set; }
    }

    public class ItemLevelUpResponse
    {
        public string TagType { get; set; }
        public string ResponseCode { get; set; }
        public string LevelUpItemId { get; set; }
        public string ItemLevel { get; set; }
    }

    //最远地图 1007
    public class MaxMapLevelRequest
    {
        public string TagType { get; set; }
        public string PlayerId { get; set; }
        public string MaxMapLevel { get; set; }
    }

    public class MaxMapLevelResponse
    {
        public string TagType { get; set; }
        public string ResponseCode { get; set; }
        public string MaxMapLevel { get; set; }
        /// <summary>
        /// Besides the map level, the 1007 answer carries the whole hero roster, as the 1001 answer
        /// does.
        /// </summary>
        public List<SaveData_Hero> HerosList { get; set; }
    }
}
