/*
 * Holds the game's shared static state and writes it to the save file. Scenes read and change
 * these statics directly: map progress, per-run counters, shop item levels, purchase flags, and
 * the PlayerData with its hero list. The hero helpers look selectHeroId up in that list, and
 * UpdateHerosByMaxMapLevel adds or unlocks heroes as map progress rises. Save_GameData copies
 * everything into string-only SaveData objects, serializes them with LitJson and rewrites the save
 * file under Application.persistentDataPath. The hero list carried between maps is a separate
 * list, stored by SaveHeros and read by ReadcurrentHeros.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System.IO;
using System;

public class Global
{
    public static bool isOpenShop = false;
    public static bool isLevelUpStar = false;
    public static bool isLevelUp = false;
    public static bool IsFirst = false;
    public static bool IsWeb = false;
    /// <summary>
    /// The file name used under persistentDataPath by Save_GameData.
    /// </summary>
    public static string saveFile = "SaveFive2";

    public static string SERVERIP = "192.168.1.31";

    public static List<int> currentHerosIdList = new List<int>();


    //-----------------------------------------------游戏类json数据-------------------------------------------


    //地图
    public static string oldScene = "Map01";                //该场景
    /// <summary>
    /// Empty at first. GameOver copies it into oldScene and then sets it to the map's nextMapName.
    /// </summary>
    public static string nextScene = string.Empty;          //下一场景
    public static int selectHeroId = 0;                   //选中的英雄
    /// <summary>
    /// Stones collected in this run. Settlement turns them into jewels and sets this back to 0.
    /// </summary>
    public static int stoneCount = 0;

    public static List<Hero> currentHerosList = new List<Hero>();//每次进入场景前 决定场景当前人数和类型和ID

    public static PlayerData playerData = new PlayerData(); //游戏人物数据 过关时存储

    /// <summary>
    /// GameScene spends one for each boundary hit and sets it to 100 during the end-of-map
    /// countdown.
    /// </summary>
    public static int freeMove=0;//免死条数

    //-----------------------------------------------游戏内数据-------------------------------------------

    public static int killCount = 0;                  //当前游戏杀怪数

    /// <summary>
    /// GoldCoin pickups add to it, and the exit button resets it to 0.
    /// </summary>
    public static int coinCurrentGame = 0;            //当前游戏中捡到的水晶数

    public static bool magnet=false;

    //--------------------------------------test


    public static Hero currentHero = new Hero();//当前英雄数据
    public static int FangYuZhao_Level = 0;              //防御罩
    public static int GongJiJiaSu_Level = 0;             //攻击加速
    public static int BingDong_Level = 0;                //冰冻
    public static int XuePing_Level = 0;                 //血瓶
    public static int ZhaDan_Level = 0;                  //炸弹
    public static int CiTie_Level = 0;                   //磁铁
    /// <summary>
    /// Each level widens the PassReward gem grid by one row and one column on every side.
    /// </summary>
    public static int BaoXiang_Level = 0;                //宝箱数量

    public static int maxMapLevel = 0;                  //游戏进度
    /// <summary>
    /// The exit button restores -1, and the restart button lowers it by one.
    /// </summary>
    public static int currentMapLevel = -1;              //关卡

    public static bool buyHP = false;
    public static bool buySpeed = false;
    public static bool buyFangYuZhao = false;
    public static bool buyGongJiJiaSu = false;

    public static bool StartScene_IsOpenMarket=false;

    /// <summary>
    /// Shown on the game-over panel and written to the save file.
    /// </summary>
    public static int MaxKillcount;
    public static int MaxStoneCount;

    /// <summary>
    /// Finds the first hero whose id equals selectHeroId, points currentHero at it and returns
    /// whether it is unlocked. Hero is a class, so currentHero shares that list entry, and changes
    /// made through it change the stored hero. With no match, currentHero keeps its old value and
    /// the result is false.
    /// </summary>
    public static bool UpdateCurrentHero() {
        bool isUnlocked = false;
        for (int i = 0; i < playerData.herosList.Count;i++ )
        {
            if (selectHeroId == playerData.herosList[i].id)
            {
                currentHero = playerData.herosList[i];
                if (playerData.herosList[i].isLocked == false)
                {
                    isUnlocked = true;
                }
                break;
            }
        }
        return isUnlocked;
    }

    /// <summary>
    /// Scans the whole list. Returns false if any entry with the selected id is unlocked, and true
    /// when no entry matches.
    /// </summary>
    public static bool IsLockedHero() {
        bool isLocked = true;
        for (int i = 0; i < playerData.herosList.Count; i++)
        {
            if (selectHeroId == playerData.herosList[i].id)
            {
                if (playerData.herosList[i].isLocked == false)
                {
                    isLocked = false;
                }
            }
        }
        return isLocked;
    }

    public static void Demo()
    {
        // Uses GetProfit from the SelectCount object's component for the hero's level. jewel is
        // set to the stones plus the bonus, so 300 stones at 10 give 330. Unlike Settlement, this
        // assigns jewel instead of adding to it, and it leaves stoneCount as it is.
        int bili = GameObject.Find("SelectCount").GetComponent<SelectCount>().GetProfit(Global.currentHero.level);

        int shuliang = (int)(Global.stoneCount / 100f * bili);

        Global.playerData.jewel = Global.stoneCount +shuliang;
    }

    /// <summary>
    /// Item ids 1 to 7 map to the level fields in the order of the trailing comment. Any other id
    /// returns -1.
    /// </summary>
    public static int GetItemIdToLevel(int itemId)
    {
        if (itemId == 1)
        {
            return FangYuZhao_Level;
        }
        else if (itemId == 2)
        {
            return GongJiJiaSu_Level;
        }
        else if (itemId == 3)
        {
            return BingDong_Level;
        }
        else if (itemId == 4)
        {
            return XuePing_Level;
        }
        else if (itemId == 5)
        {
            return ZhaDan_Level;
        }
        else if (itemId == 6)
        {
            return CiTie_Level;
        }
        else if (itemId == 7)
        {
            return BaoXiang_Level;
        }
        return -1;
        //1防御罩 2攻击加速 3冰冻 4血瓶 5炸弹 6磁铁 7宝箱
    }

    /// <summary>
    /// Stores the caller's list itself, not a copy, so later changes to that list show up here.
    /// </summary>
    public static void SaveHeros(List<Hero> currentHeros) {
        currentHerosList = currentHeros;
    }
    /// <summary>
    /// Appends one hero, first recreating the list if it was set to null.
    /// </summary>
    public static void SaveHeros(Hero hero)
    {
        if (currentHerosList == null)// 过关进入场景是 数据没清除
        {
            currentHerosList = new List<Hero>();
        }
        currentHerosList.Add(hero);
    }

    /// <summary>
    /// Returns the live list, not a copy.
    /// </summary>
    public static List<Hero> ReadcurrentHeros() {
        return currentHerosList;
    }

    /// <summary>
    /// 创建文件
    /// </summary>
    /// <param name="path">文件路径</param>
    /// <param name="name">文件名</param>
    /// <param name="info">写入的内容</param>
    public static void CreateFile(string path, string name, string info)
    {
        StreamWriter sw;
        // Joins folder and name with "//". If the file exists, the text is appended as one line;
        // otherwise the file is created. Save_GameData deletes the file first, so after a save it
        // holds only the new JSON line.
        FileInfo t = new FileInfo(path + "//" + name);
        if (!t.Exists)
        {
            //如果此文件不存在则创建
            sw = t.CreateText();
        }
        else
        {
            //如果此文件存在则打开
            sw = t.AppendText();
        }

        //以行的形式写入信息
        sw.WriteLine(info);
        //关闭流
        sw.Close();
        //销毁流
        sw.Dispose();
    }
     
    /// <summary>
    /// 读取文件信息
    /// </summary>
    /// <param name="path">路径</param>
    /// <param name="name">文件名</param>
    /// <returns></returns>
    public static System.Collections.ArrayList LoadFile(string path, string name)
    {
        // Returns every line in order, or null when the file can't be opened. Callers can
        // therefore tell a missing file (null) from an empty one (an empty list).
        StreamReader sr = null;
        try
        {
            sr = File.OpenText(path + "//" + name);
        }
        catch (Exception)
        {
            //路径不存在
            return null;
        }
        string line;
        System.Collections.ArrayList arrlist = new System.Collections.ArrayList();
        while ((line = sr.ReadLine()) != null)
        {
            //一行一行的读取
            //将每一行的内容存入数组链表容器中
            arrlist.Add(line);
        }
        //关闭流
        sr.Close();
        //销毁流
        sr.Dispose();
        return arrlist;
    }

    public static void DeleteFile(string path, string name)
    {
        // File.Delete does not throw when the file itself is missing, so the first save can call
        // this before any file exists.
        File.Delete(path + "//" + name);
    }


    

    //解锁英雄
    public static void UpdateHerosByMaxMapLevel()
    {
        
        // Each map level from 1 to 7 grants one hero id, 110102 through 110108 in order. Every
        // block whose threshold maxMapLevel reaches either unlocks the existing entry or adds a
        // new unlocked level-1 hero. For example, maxMapLevel 3 makes sure 110102, 110103 and
        // 110104 are present and unlocked. Running this again adds no duplicates, because each
        // block checks for the id first.
        if (maxMapLevel >= 1)
        {
            bool isHave = false;
            for (int i = 0; i < playerData.herosList.Count; i++)
            {
                if (playerData.herosList[i].id == 110102)
                {
                    isHave = true;
                    playerData.herosList[i].isLocked = false;
                    break;
                }
            }
            if (!isHave)
            {
                Hero hero = new Hero();
                hero.id = 110102;
                hero.killCount = 0;
                hero.level = 1;
                hero.starLevel = 0;
                hero.isLocked = false;
                playerData.herosList.Add(hero);
            }
        }

        if (maxMapLevel >= 2)
        {
            bool isHave = false;
            for (int i = 0; i < playerData.herosList.Count; i++)
            {
                if (playerData.herosList[i].id == 110103)
                {
                    isHave = true;
                    playerData.herosList[i].isLocked = false;
                    break;
                }
            }
            if (!isHave)
            {
                Hero hero = new Hero();
                hero.id = 110103;
                hero.isLocked = false;
                hero.killCount = 0;
                hero.level = 1;
                hero.starLevel = 0;
                playerData.herosList.Add(hero);
            }
        }

        if (maxMapLevel >= 3)
        {
            bool isHave = false;
            for (int i = 0; i < playerData.herosList.Count; i++)
            {
                if (playerData.herosList[i].id == 110104)
                {
                    isHave = true;
                    playerData.herosList[i].isLocked = false;
                    break;
                }
            }
            if (!isHave)
            {
                Hero hero = new Hero();
                hero.id = 110104;
                hero.isLocked = false;
                hero.killCount = 0;
                hero.level = 1;
                hero.starLevel = 0;
                playerData.herosList.Add(hero);
            }
        }

        if (maxMapLevel >= 4)
        {
            bool isHave = false;
            for (int i = 0; i < playerData.herosList.Count; i++)
            {
                if (playerData.herosList[i].id == 110105)
                {
                    isHave = true;
                    playerData.herosList[i].isLocked = false;
                    break;
                }
            }
            if (!isHave)
            {
                Hero hero = new Hero();
                hero.id = 110105;
                hero.isLocked = false;
                hero.killCount = 0;
                hero.level = 1;
                hero.starLevel = 0;
                playerData.herosList.Add(hero);
            }
        }

        if (maxMapLevel >= 5)
        {
            bool isHave = false;
            for (int i = 0; i < playerData.herosList.Count; i++)
            {
                if (playerData.herosList[i].id == 110106)
                {
                    isHave = true;
                    playerData.herosList[i].isLocked = false;
                    break;
                }
            }
            if (!isHave)
            {
                Hero hero = new Hero();
                hero.id = 110106;
                hero.isLocked = false;
                hero.killCount = 0;
                hero.level = 1;
                hero.starLevel = 0;
                playerData.herosList.Add(hero);
            }
        }

        if (maxMapLevel >= 6)
        {
            bool isHave = false;
            for (int i = 0; i < playerData.herosList.Count; i++)
            {
                if (playerData.herosList[i].id == 110107)
                {
                    isHave = true;
                    playerData.herosList[i].isLocked = false;
                    break;
                }
            }
            if (!isHave)
            {
                Hero hero = new Hero();
                hero.id = 110107;
                hero.isLocked = false;
                hero.killCount = 0;
                hero.level = 1;
                hero.starLevel = 0;
                playerData.herosList.Add(hero);
            }
        }

        if (maxMapLevel >= 7)
        {
            bool isHave = false;
            for (int i = 0; i < playerData.herosList.Count; i++)
            {
                if (playerData.herosList[i].id == 110108)
                {
                    isHave = true;
                    playerData.herosList[i].isLocked = false;
                    break;
                }
            }
            if (!isHave)
            {
                Hero hero = new Hero();
                hero.id = 110108;
                hero.isLocked = false;
                hero.killCount = 0;
                hero.level = 1;
                hero.starLevel = 0;
                playerData.herosList.Add(hero);
            }
        }
    }

    //-----------------------------------------存储----------------------------
    public static void Save_GameData()
    {
        // The SaveData_PlayerData constructor reads Global when this runs, so every change must be
        // made before calling. JsonMapper writes the public string properties. The
        // delete-then-create order makes the file hold only this JSON.
        SaveData_PlayerData spd = new SaveData_PlayerData();
        string json = JsonMapper.ToJson(spd);
        DeleteFile(Application.persistentDataPath, Global.saveFile);
        CreateFile(Application.persistentDataPath, Global.saveFile, json);
    }
}

public class Hero
{
    public int id;          //英雄id
    public int level;       //等级
    public int starLevel;   //星级
    public int killCount;   //杀怪数
    /// <summary>
    /// Defaults to true, so a new Hero is locked until this is cleared.
    /// </summary>
    public bool isLocked = true;//是否解锁
}

/// <summary>
/// The live player record kept in Global.playerData. Save_GameData copies its values into
/// SaveData_PlayerData, which is the object written to disk.
/// </summary>
public class PlayerData
{
    public string playerID;          //玩家id
    public string playerName;          //玩家name
    public int coin;                //拥有的金币
    public int jewel;               //拥有的宝石
    public int MaxKillcount;               //历史杀怪数
    public int MaxStoneCount;               //历史宝石数
    public List<int> itemLevel;     //7键的等级
    public List<Hero> herosList = new List<Hero>();//人物数据结构      
}

/// <summary>
/// Holds every value as a string. The constructor overwrites all fifteen fields from Global, so
/// each new instance is a snapshot taken at construction. Booleans are stored through ToString, as
/// "True" or "False".
/// </summary>
public class SaveData_PlayerData
{
    private string isFirst;
    private List<SaveData_Hero> herosList = new List<SaveData_Hero>();
    private string playerId = "-1";
    private string coin = "0";
    private string jewel = "0";
    private string _FangYuZhao_Level = "0";              //防御罩
    private string _GongJiJiaSu_Level = "0";             //攻击加速
    private string _BingDong_Level = "0";                //冰冻
    private string _XuePing_Level = "0";                 //血瓶
    private string _ZhaDan_Level = "0";                  //炸弹
    private string _CiTie_Level = "0";                   //磁铁
    private string _BaoXiang_Level = "0";                //宝箱数量
    private string mapMaxLevel = "-1";
    private string maxKillcount = "-1";
    private string maxStoneCount = "-1";
    //计算存储的键的等级
    public SaveData_PlayerData() {
        //保存已解锁英雄数据
        for (int i = 0; i < Global.playerData.herosList.Count; i++)
        {
            // Every hero is copied, locked ones included, with each number turned into a string.
            SaveData_Hero savedHero = new SaveData_Hero();
            savedHero.HeroId = Global.playerData.herosList[i].id.ToString();
            savedHero.IsLocked = Global.playerData.herosList[i].isLocked.ToString();
            
            savedHero.KillCount = Global.playerData.herosList[i].killCount.ToString();
            savedHero.Level = Global.playerData.herosList[i].level.ToString();
            savedHero.StarLevel = Global.playerData.herosList[i].starLevel.ToString();
            herosList.Add(savedHero);
        }
        playerId = Global.playerData.playerID;
        coin = Global.playerData.coin.ToString();
        jewel = Global.playerData.jewel.ToString();
        _BaoXiang_Level = Global.BaoXiang_Level.ToString();
        _BingDong_Level = Global.BingDong_Level.ToString();
        _CiTie_Level = Global.CiTie_Level.ToString();
        _FangYuZhao_Level = Global.FangYuZhao_Level.ToString();
        _GongJiJiaSu_Level = Global.GongJiJiaSu_Level.ToString();
        _XuePing_Level = Global.XuePing_Level.ToString();
        _ZhaDan_Level = Global.ZhaDan_Level.ToString();
        mapMaxLevel = Global.maxMapLevel.ToString();
        maxKillcount = Global.MaxKillcount.ToString();
        maxStoneCount = Global.MaxStoneCount.ToString();
        isFirst = Global.IsFirst.ToString();
    }

    public string IsFirst
    {
        get { return isFirst; }
        set { isFirst = value; }
    }

    public List<SaveData_Hero> HerosList
    {
        get { return herosList; }
        set { herosList = value; }
    }

    public string PlayerId
    {
        get { return playerId; }
        set { playerId = value; }
    }

    public string Coin
    {
        get { return coin; }
        set { coin = value; }
    }

    public string Jewel
    {
        get { return jewel; }
        set { jewel = value; }
    }
	
	public string FangYuZhao_Level
	{
		get {return _FangYuZhao_Level;}
		set {_FangYuZhao_Level = value;}
	}
	public string GongJiJiaSu_Level
	{
		get {return _GongJiJiaSu_Level;}
		set {_GongJiJiaSu_Level = value;}
	}
	public string BingDong_Level
	{
		get {return _BingDong_Level;}
		set {_BingDong_Level = value;}
	}
	public string XuePing_Level
	{
		get {return _XuePing_Level;}
		set {_XuePing_Level = value;}
	}
	public string ZhaDan_Level
	{
		get {return _ZhaDan_Level;}
		set {_ZhaDan_Level = value;}
	}
	public string CiTie_Level
	{
		get {return _CiTie_Level;}
		set {_CiTie_Level = value;}
	}
	public string BaoXiang_Level
	{
		get {return _BaoXiang_Level;}
		set {_BaoXiang_Level = value;}
	}

    public string MapMaxLevel
    {
        get { return mapMaxLevel; }
        set { mapMaxLevel = value; }
    }
    public string MaxKillcount
    {
        get { return maxKillcount; }
        set { maxKillcount = value; }
    }
    public string MaxStoneCount
    {
        get { return maxStoneCount; }
        set { maxStoneCount = value; }
    }
}

/// <summary>
/// String mirror of Hero for the save file. The -1 defaults remain only until the snapshot loop
/// fills the fields.
/// </summary>
public class SaveData_Hero
{
    private string isLocked;
    private string heroId = "-1";          
    private string level = "-1";       
    private string starLevel = "-1";  
    private string killCount = "-1";   

    public string HeroId
    {
        get { return heroId; }
        set { heroId = value; }
    }
    public string Level
    {
        get { return level; }
        set { level = value; }
    }
    public string StarLevel
    {
        get { return starLevel; }
        set { starLevel = value; }
    }
    public string KillCount
    {
        get { return killCount; }
        set { killCount = value; }
    }
    public string IsLocked
    {
        get { return isLocked; }
        set { isLocked = value; }
    }
}
