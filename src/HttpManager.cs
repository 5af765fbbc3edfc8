/*
 * Performs each player-data operation (login, map exit, hero level and star upgrades, item
 * upgrades, map progress) as an iterator. When Global.IsWeb is true it POSTs JSON to the server;
 * otherwise it applies the same change locally to Global and Global.playerData. Each Send_ method
 * first sets the shared http_State to RUNNING, and when it runs to its end it sets COMPLETE or
 * ERROR, so callers advance the enumerator and watch HTTPSTATE. A web reply changes local data
 * only after it parses, repeats the request's tag and carries response code "0". Offline branches
 * never yield, and they report COMPLETE even when a purchase is refused.
 */
using UnityEngine;
using System.Collections;
using Common;
using LitJson;
using System.Collections.Generic;

/// <summary>
/// A plain class rather than a component, so the Send_ iterators run only when whoever holds this
/// instance drives them.
/// </summary>
public class HttpManager
{

    //通信状态
	private HTTP_STATE http_State;

    /// <summary>
    /// Every request writes the same field, so if two run at once the last one to finish decides
    /// what this reads.
    /// </summary>
    public HTTP_STATE HTTPSTATE
    {

        get { return http_State; }
        set { http_State = value; }

    }

    public bool httpIsActive = false;

    #region 发送请求方法

    //发送请求（用户登陆）
    public IEnumerator Send_1001()
    {

        //更改通信状态
        http_State = HTTP_STATE.RUNNING;

        // IsWeb chooses the path: true sends a request and waits across frames, while false
        // updates local state in the same step and finishes without yielding.
        if (Global.IsWeb == true)
        {
            //构建查询条件
            HerosDataRequest request = new HerosDataRequest();

            // When LoadFile gives null, the id "-1" is sent; otherwise the first entry it returns
            // is sent as the player id. That file is rewritten with the server's PlayerId after a
            // successful login.
            ArrayList Player_ID = Global.LoadFile(Application.persistentDataPath, "PlayerID.txt");
            if (Player_ID == null)
            {
                request.Id = "-1";
            }
            else
            {
                request.Id = Player_ID[0].ToString();
            }

            request.TagType = "1001";

            //发送请求
            string url = "http://" + Global.SERVERIP + "/Server.Proxy/HeroData.aspx";

            //添加请求到JSON
            string jsonStr = JsonMapper.ToJson(request);

            //编码
            byte[] byteStr = System.Text.Encoding.Default.GetBytes(jsonStr);

            // A WWW with a body sends a POST. The loop after it yields at the end of each frame
            // until isDone, so the game keeps running while the reply is awaited.
            WWW w = new WWW(url, byteStr);

            //等待回传
            while (!w.isDone)
                yield return new WaitForEndOfFrame();

            //检验通信结果
            if (w.error != null)
            {
                // A transport error ends the request with ERROR before any field in Global is
                // touched.
                Debug.Log("错误:" + w.error);

                http_State = HTTP_STATE.ERROR;
            }
            else
            {
                // Starts as an empty object, not null, so a failed parse falls through to the tag
                // check with default fields instead of a null reference.
                HeroDataResponse response = new HeroDataResponse();
                // A parse exception leaves the state ERROR.
                try
                {
                    response = JsonMapper.ToObject<HeroDataResponse>(w.text);
                }
                catch (System.Exception ue)
                {
                    Debug.Log(ue.Message);

                    http_State = HTTP_STATE.ERROR;
                }

                //检验回传结果
                if (response == null || response.TagType != "1001" || response.ResponseCode != "0")
                {
                    // Reached when the reply is null, answers another tag or has a response code
                    // other than "0". Local data stays as it was.
                    http_State = HTTP_STATE.ERROR;
                }
                else
                {
                    // A field the store can't parse leaves the state ERROR.
                    try
                    {
                        //存储数据
                        Global.playerData.herosList = new List<Hero>();
                        // herosList was just replaced by an empty list. If a parse throws partway,
                        // the list keeps only the heroes read before it, and the state becomes
                        // ERROR.
                        for (int i = 0; i < response.HerosList.Count; i++)
                        {
                            Hero hero = new Hero();
                            // Every field arrives as text. int.Parse and bool.Parse throw on
                            // missing or malformed values, and the surrounding catch turns that
                            // into ERROR.
                            hero.id = int.Parse(response.HerosList[i].HeroId);
                            hero.level = int.Parse(response.HerosList[i].Level);
                            hero.starLevel = int.Parse(response.HerosList[i].StarLevel);
                            hero.killCount = int.Parse(response.HerosList[i].KillCount);
                            hero.isLocked = bool.Parse(response.HerosList[i].IsLocked);

                            Global.playerData.herosList.Add(hero);
                        }

                        Global.playerData.playerID = response.PlayerId;

                        Global.playerData.coin = int.Parse(response.Coin);
                        Global.playerData.jewel = int.Parse(response.Jewel);

                        // The selection is reset to hero 110101 on every login, whatever was
                        // chosen before. UpdateCurrentHero is called only after herosList has been
                        // rebuilt.
                        Global.selectHeroId = 110101;
                        Global.UpdateCurrentHero();

                        // Fields are stored one by one. A bad value here leaves the fields above
                        // it already updated even though the state ends ERROR.
                        Global.BaoXiang_Level = int.Parse(response.BaoXiang_Level);
                        Global.BingDong_Level = int.Parse(response.BingDong_Level);
                        Global.CiTie_Level = int.Parse(response.CiTie_Level);
                        Global.FangYuZhao_Level = int.Parse(response.FangYuZhao_Level);
                        Global.GongJiJiaSu_Level = int.Parse(response.GongJiJiaSu_Level);
                        Global.XuePing_Level = int.Parse(response.XuePing_Level);
                        Global.ZhaDan_Level = int.Parse(response.ZhaDan_Level);

                        // The next scene is always "Map01", whatever maximum map level the reply
                        // holds.
                        Global.maxMapLevel = int.Parse(response.MapMaxLevel);
                        Global.nextScene = "Map01";

                        // The file is deleted and recreated with the server's PlayerId, so the
                        // next login sends that id instead of "-1".
                        Global.DeleteFile(Application.persistentDataPath, "PlayerID.txt");
                        Global.CreateFile(Application.persistentDataPath, "PlayerID.txt", response.PlayerId);

                        //更改通信状态
                        http_State = HTTP_STATE.COMPLETE;
                    }
                    catch (System.Exception ue)
                    {
                        Debug.Log(ue.Message);

                        http_State = HTTP_STATE.ERROR;
                    }
                }
            }

        }
        else//单机
        {
            // Offline progress is read from the file named by Global.saveFile in the same
            // persistent data folder.
            ArrayList data = Global.LoadFile(Application.persistentDataPath, Global.saveFile);
            if (data == null)//第一次打开游戏
            {
                Global.playerData.herosList = new List<Hero>();
                // Creates eight heroes, 110101 through 110108 (the upper bound is exclusive), each
                // at level 1 with no kills or stars. Only 110101 starts unlocked.
                for (int i = 110101; i < 110109; i++)
                {
                    Hero h = new Hero();
                    h.id = i;
                    h.level = 1;
                    h.killCount = 0;
                    h.starLevel = 0;
                    if (i == 110101)
                    {
                        h.isLocked = false;
                    }
                    else
                    {
                        h.isLocked = true;
                    }
                    Global.playerData.herosList.Add(h);
                }
                // A fresh GUID string serves as the offline player id.
                Global.playerData.playerID = System.Guid.NewGuid().ToString();

                Global.playerData.coin = 0;
                Global.playerData.jewel = 0;

                Global.selectHeroId = 110101;
                Global.UpdateCurrentHero();

                Global.BaoXiang_Level = 0;
                Global.BingDong_Level = 0;
                Global.CiTie_Level = 0;
                Global.FangYuZhao_Level = 0;
                Global.GongJiJiaSu_Level = 0;
                Global.XuePing_Level = 0;
                Global.ZhaDan_Level = 0;

                // Best kill and stone counts are kept both on playerData and on Global, and a new
                // profile zeroes both copies.
                Global.playerData.MaxKillcount = 0;
                Global.playerData.MaxStoneCount = 0;

                Global.MaxKillcount = 0;
                Global.MaxStoneCount = 0;

                // The four buy flags start false here, are forced false again on load, and are
                // cleared after every offline map exit.
                Global.buyFangYuZhao = false;
                Global.buyGongJiJiaSu = false;
                Global.buyHP = false;
                Global.buySpeed = false;

                Global.nextScene = "Map01";
                // IsFirst is true only on this new-profile path; a loaded save takes it from its
                // own IsFirst field.
                Global.IsFirst = true;
            }
            else
            {
                // The first entry of the loaded file is parsed as SaveData_PlayerData JSON. Its
                // hero and item fields are read the same way as a login reply, and it adds best
                // counts and IsFirst.
                SaveData_PlayerData r = JsonMapper.ToObject<SaveData_PlayerData>(data[0].ToString());

                Global.playerData.herosList = new List<Hero>();
                for (int i = 0; i < r.HerosList.Count; i++)
                {
                    Hero hero = new Hero();
                    hero.id = int.Parse(r.HerosList[i].HeroId);
                    hero.level = int.Parse(r.HerosList[i].Level);
                    hero.starLevel = int.Parse(r.HerosList[i].StarLevel);
                    hero.killCount = int.Parse(r.HerosList[i].KillCount);
                    hero.isLocked = bool.Parse(r.HerosList[i].IsLocked);

                    Global.playerData.herosList.Add(hero);
                }

                Global.playerData.playerID = r.PlayerId;
                Global.playerData.coin = int.Parse(r.Coin);
                Global.playerData.jewel = int.Parse(r.Jewel);

                // As with the web login, the selection goes back to 110101 before
                // UpdateCurrentHero runs.
                Global.selectHeroId = 110101;
                Global.UpdateCurrentHero();

                Global.BaoXiang_Level = int.Parse(r.BaoXiang_Level);
                Global.BingDong_Level = int.Parse(r.BingDong_Level);
                Global.CiTie_Level = int.Parse(r.CiTie_Level);
                Global.FangYuZhao_Level = int.Parse(r.FangYuZhao_Level);
                Global.GongJiJiaSu_Level = int.Parse(r.GongJiJiaSu_Level);
                Global.XuePing_Level = int.Parse(r.XuePing_Level);
                Global.ZhaDan_Level = int.Parse(r.ZhaDan_Level);

                Global.maxMapLevel = int.Parse(r.MapMaxLevel);

                Global.buyFangYuZhao = false;
                Global.buyGongJiJiaSu = false;
                Global.buyHP = false;
                Global.buySpeed = false;
                Global.nextScene = "Map01";

                // The best counts are stored as text in the save and copied into both the
                // playerData and the Global fields.
                Global.playerData.MaxKillcount = int.Parse(r.MaxKillcount);
                Global.playerData.MaxStoneCount = int.Parse(r.MaxStoneCount);

                Global.MaxKillcount = int.Parse(r.MaxKillcount);
                Global.MaxStoneCount = int.Parse(r.MaxStoneCount);
                Global.IsFirst = bool.Parse(r.IsFirst);
            }

            //更改通信状态
            http_State = HTTP_STATE.COMPLETE;
        }
    }

    //发生请求 (离开地图时：保存杀敌数和钻石数、取得累积金钱数)
    public IEnumerator Send_1004()
    {

        //更改通信状态
        http_State = HTTP_STATE.RUNNING;

        if (Global.IsWeb == true)
        {
            //构建查询条件
            ExitMapRequest request = new ExitMapRequest();

            // Reports this run's stones as AddJewel and kills as AddKillCount for the selected
            // hero. The reply carries the new jewel total and that hero's updated record.
            request.Id = Global.playerData.playerID.ToString();
            request.TagType = "1004";
            request.AddJewel = Global.stoneCount.ToString();
            request.AddKillCount = Global.killCount.ToString();
            request.HeroId = Global.selectHeroId.ToString();

            //发送请求
            string url = "http://" + Global.SERVERIP + "/Server.Proxy/ExitMap.aspx";

            //添加请求到JSON
            string jsonStr = JsonMapper.ToJson(request);

            //编码
            byte[] byteStr = System.Text.Encoding.Default.GetBytes(jsonStr);

            WWW w = new WWW(url, byteStr);

            //等待回传
            while (!w.isDone)
                yield return new WaitForEndOfFrame();

            //检验通信结果
            if (w.error != null)
            {
                Debug.Log("错误:" + w.error);

                http_State = HTTP_STATE.ERROR;
            }
            else
            {
                ExitMapResponse response = new ExitMapResponse();
                try
                {
                    // If parsing throws, the empty response made above remains, and its tag check
                    // routes the request to ERROR.
                    response = JsonMapper.ToObject<ExitMapResponse>(w.text);
                }
                catch (System.Exception ue)
                {
                    Debug.Log(ue.Message);

                    http_State = HTTP_STATE.ERROR;
                }

                //检验回传结果
                if (response == null || response.TagType != "1004" || response.ResponseCode != "0")
                {
                    http_State = HTTP_STATE.ERROR;
                }
                else
                {
                    // A field the store can't parse leaves the state ERROR.
                    try
                    {
                        // jewel takes the server's total rather than adding locally, so this run's
                        // stones are counted once, on the server side.
                        Global.playerData.jewel = int.Parse(response.Jewel);
                        for (int i = 0; i < Global.playerData.herosList.Count; i++)
                        {
                            // Only the first hero whose id matches the reply is updated. If none
                            // matches, nothing changes but the state still becomes COMPLETE.
                            if (Global.playerData.herosList[i].id == int.Parse(response.KillCountHero.HeroId))
                            {
                                Global.playerData.herosList[i].level = int.Parse(response.KillCountHero.Level);
                                Global.playerData.herosList[i].killCount = int.Parse(response.KillCountHero.KillCount);
                                Global.playerData.herosList[i].starLevel = int.Parse(response.KillCountHero.StarLevel);
                                break;
                            }
                        }
                        Global.UpdateCurrentHero();
                        //更改通信状态
                        http_State = HTTP_STATE.COMPLETE;
                    }
                    catch (System.Exception ue)
                    {
                        Debug.Log(ue.Message);

                        http_State = HTTP_STATE.ERROR;
                    }
                }
            }
        }
        else//单机
        {
            // Offline, the run's stones and coins are added to the totals, and the selected hero's
            // kill count grows by this run's kills. For example, 500 jewels plus a stoneCount of
            // 40 gives 540.
            Global.playerData.jewel += Global.stoneCount;
            Global.playerData.coin += Global.coinCurrentGame;

            for (int i = 0; i < Global.playerData.herosList.Count; i++)
            {
                if (Global.playerData.herosList[i].id == Global.selectHeroId)
                {
                    Global.playerData.herosList[i].killCount += Global.killCount;
                    break;
                }
            }

            // Best values only rise: a run below the stored best leaves it unchanged. Only the
            // Global copies are compared and updated here.
            if (Global.killCount > Global.MaxKillcount)
            {
                Global.MaxKillcount = Global.killCount;
            }
            if (Global.stoneCount > Global.MaxStoneCount)
            {
                Global.MaxStoneCount = Global.stoneCount;
            }

            Global.UpdateCurrentHero();

            // The buy flags are cleared at every offline exit, and Global.Save_GameData runs
            // before the state turns COMPLETE.
            Global.buyFangYuZhao = false;
            Global.buyGongJiJiaSu = false;
            Global.buyHP = false;
            Global.buySpeed = false;
            Global.Save_GameData();
            //更改通信状态
            http_State = HTTP_STATE.COMPLETE;
        }
    }

    //发生请求 (英雄升级)
    public IEnumerator Send_1003()
    {

        //更改通信状态
        http_State = HTTP_STATE.RUNNING;

        if (Global.IsWeb == true)
        {
            //构建查询条件
            HeroLevelUpRequest request = new HeroLevelUpRequest();

            // Only the player and hero ids are sent. The reply carries the hero's new level, kill
            // count and star level.
            request.PlayerId = Global.playerData.playerID.ToString();
            request.TagType = "1003";
            request.HeroId = Global.selectHeroId.ToString();

            //发送请求
            string url = "http://" + Global.SERVERIP + "/Server.Proxy/HeroLevelUp.aspx";

            //添加请求到JSON
            string jsonStr = JsonMapper.ToJson(request);

            //编码
            byte[] byteStr = System.Text.Encoding.Default.GetBytes(jsonStr);

            WWW w = new WWW(url, byteStr);

            //等待回传
            while (!w.isDone)
                yield return new WaitForEndOfFrame();

            //检验通信结果
            if (w.error != null)
            {
                Debug.Log("错误:" + w.error);

                http_State = HTTP_STATE.ERROR;
            }
            else
            {
                HeroLevelUpResponse response = new HeroLevelUpResponse();
                try
                {
                    response = JsonMapper.ToObject<HeroLevelUpResponse>(w.text);
                }
                catch (System.Exception ue)
                {
                    Debug.Log(ue.Message);

                    http_State = HTTP_STATE.ERROR;
                }

                //检验回传结果
                if (response == null || response.TagType != "1003" || response.ResponseCode != "0")
                {
                    // A refusal from the server arrives as a nonzero response code and surfaces
                    // only as ERROR; no dialog is shown on this path.
                    http_State = HTTP_STATE.ERROR;
                }
                else
                {
                    // A field the store can't parse leaves the state ERROR.
                    try
                    {
                        // UpdateCurrentHero runs only when a hero in the list matches the reply's
                        // id.
                        for (int i = 0; i < Global.playerData.herosList.Count; i++)
                        {
                            if (Global.playerData.herosList[i].id == int.Parse(response.LevelUpHero.HeroId))
                            {
                                Global.playerData.herosList[i].level = int.Parse(response.LevelUpHero.Level);
                                Global.playerData.herosList[i].killCount = int.Parse(response.LevelUpHero.KillCount);
                                Global.playerData.herosList[i].starLevel = int.Parse(response.LevelUpHero.StarLevel);
                                Global.UpdateCurrentHero();
                                break;
                            }
                        }
                        //更改通信状态
                        http_State = HTTP_STATE.COMPLETE;
                    }
                    catch (System.Exception ue)
                    {
                        Debug.Log(ue.Message);

                        http_State = HTTP_STATE.ERROR;
                    }
                }
            }
        }
        else//单机
        {
            // Only the hero with selectHeroId is considered. If none matches, nothing changes and
            // the state still becomes COMPLETE.
            for (int i = 0; i < Global.playerData.herosList.Count; i++)
            {
                if (Global.playerData.herosList[i].id == Global.selectHeroId)
                {
                    // The price is the current level times 10, taken before the level rises. A
                    // level 7 hero costs 70 jewels and becomes level 8.
                    Global.playerData.jewel -= (Global.playerData.herosList[i].level * 10);
                    if (Global.playerData.jewel < 0)
                    {
                        Global.playerData.jewel += (Global.playerData.herosList[i].level * 10);
                        // The charge is put back before the dialog appears. The request still ends
                        // COMPLETE, so HTTPSTATE alone does not show that the level-up was
                        // refused.
                        GameInterface.ShowDialog("对不起，您的钻石不足", null, null, true, -90f);
                    }
                    else
                    {

                        Global.playerData.herosList[i].level++;
                        // Level is capped at 99. At the cap the cost is refunded and no analytics
                        // event is sent.
                        if (Global.playerData.herosList[i].level > 99)
                        {
                            Global.playerData.herosList[i].level = 99;
                            // The refund uses the capped level 99, giving back 990 jewels, exactly
                            // what a level 99 hero was charged.
                            Global.playerData.jewel += (Global.playerData.herosList[i].level * 10);
                        }
                        else
                        {
                            TalkingDataHelper.LevelUp(Global.playerData.herosList[i].level);

                        }

                    }
                    // Runs whether or not the level changed.
                    Global.UpdateCurrentHero();
                    break;
                }
            }
            //更改通信状态
            http_State = HTTP_STATE.COMPLETE;

        }
    }

    //发生请求 (英雄升星)
    public IEnumerator Send_1005()
    {

        //更改通信状态
        http_State = HTTP_STATE.RUNNING;

        if (Global.IsWeb == true)
        {
            //构建查询条件
            HeroStarUpRequest request = new HeroStarUpRequest();

            // Like the level-up request, only ids are sent, and the server's hero record replaces
            // the local one.
            request.PlayerId = Global.playerData.playerID.ToString();
            request.TagType = "1005";
            request.HeroId = Global.selectHeroId.ToString();

            //发送请求
            string url = "http://" + Global.SERVERIP + "/Server.Proxy/HeroStarUp.aspx";

            //添加请求到JSON
            string jsonStr = JsonMapper.ToJson(request);

            //编码
            byte[] byteStr = System.Text.Encoding.Default.GetBytes(jsonStr);

            WWW w = new WWW(url, byteStr);

            //等待回传
            while (!w.isDone)
                yield return new WaitForEndOfFrame();

            //检验通信结果
            if (w.error != null)
            {
                Debug.Log("错误:" + w.error);

                http_State = HTTP_STATE.ERROR;
            }
            else
            {
                HeroStarUpResponse response = new HeroStarUpResponse();
                try
                {
                    response = JsonMapper.ToObject<HeroStarUpResponse>(w.text);
                }
                catch (System.Exception ue)
                {
                    Debug.Log(ue.Message);

                    http_State = HTTP_STATE.ERROR;
                }

                //检验回传结果
                if (response == null || response.TagType != "1005" || response.ResponseCode != "0")
                {
                    http_State = HTTP_STATE.ERROR;
                }
                else
                {
                    // A field the store can't parse leaves the state ERROR.
                    try
                    {
                        for (int i = 0; i < Global.playerData.herosList.Count; i++)
                        {
                            if (Global.playerData.herosList[i].id == int.Parse(response.StarUpHero.HeroId))
                            {
                                Global.playerData.herosList[i].level = int.Parse(response.StarUpHero.Level);
                                Global.playerData.herosList[i].killCount = int.Parse(response.StarUpHero.KillCount);
                                Global.playerData.herosList[i].starLevel = int.Parse(response.StarUpHero.StarLevel);
                                Global.UpdateCurrentHero();
                                break;
                            }
                        }
                        //更改通信状态
                        http_State = HTTP_STATE.COMPLETE;
                    }
                    catch (System.Exception ue)
                    {
                        Debug.Log(ue.Message);

                        http_State = HTTP_STATE.ERROR;
                    }
                }
            }
        }
        else//单机
        {
            // Offline, only the hero with selectHeroId is upgraded; any other value leaves
            // everything unchanged but still ends COMPLETE.
            for (int i = 0; i < Global.playerData.herosList.Count; i++)
            {
                if (Global.playerData.herosList[i].id == Global.selectHeroId)
                {
                    // The star level is raised first, and the branch for the new value charges its
                    // price. Reaching 1 star costs 200 jewels, 2 costs 600, 3 costs 2000, 4 costs
                    // 6000 and 5 costs 18000.
                    Global.playerData.herosList[i].starLevel++;
                    if (Global.playerData.herosList[i].starLevel > 5)
                    {
                        // At the cap of 5, the level stays 5 and nothing is charged.
                        Global.playerData.herosList[i].starLevel = 5;
                    }

                    //消耗钻石
                    else if (Global.playerData.herosList[i].starLevel == 1)
                    {
                        // Each tier follows the same pattern: subtract, and if the balance went
                        // negative, undo both the star and the charge.
                        Global.playerData.jewel -= 200;
                        if (Global.playerData.jewel < 0)
                        {
                            Global.playerData.herosList[i].starLevel--;//返回上一个
                            Global.playerData.jewel += 200;
                        }
                        else
                        {
                            // The price is reported only after a charge succeeds.
                            TalkingDataHelper.StarUp(200);
                        }
                    }
                    else if (Global.playerData.herosList[i].starLevel == 2)
                    {
                        // With 450 jewels, going from 1 to 2 stars subtracts 600 and leaves -150,
                        // so the star drops back to 1 and the balance returns to 450. Unlike
                        // level-up, no dialog is shown.
                        Global.playerData.jewel -= 600;
                        if (Global.playerData.jewel < 0)
                        {
                            Global.playerData.herosList[i].starLevel--;//返回上一个
                            Global.playerData.jewel += 600;
                        }
                        else
                        {
                            TalkingDataHelper.StarUp(600);
                        }
                    }
                    else if (Global.playerData.herosList[i].starLevel == 3)
                    {
                        Global.playerData.jewel -= 2000;
                        if (Global.playerData.jewel < 0)
                        {
                            Global.playerData.herosList[i].starLevel--;//返回上一个
                            Global.playerData.jewel += 2000;
                        }
                        else
                        {
                            TalkingDataHelper.StarUp(2000);
                        }
                    }
                    else if (Global.playerData.herosList[i].starLevel == 4)
                    {
                        Global.playerData.jewel -= 6000;
                        if (Global.playerData.jewel < 0)
                        {
                            Global.playerData.herosList[i].starLevel--;//返回上一个
                            Global.playerData.jewel += 6000;
                        }
                        else
                        {
                            TalkingDataHelper.StarUp(6000);
                        }
                    }
                    else if (Global.playerData.herosList[i].starLevel == 5)
                    {
                        Global.playerData.jewel -= 18000;
                        if (Global.playerData.jewel < 0)
                        {
                            Global.playerData.herosList[i].starLevel--;//返回上一个
                            Global.playerData.jewel += 18000;
                        }
                        else
                        {
                            TalkingDataHelper.StarUp(18000);
                        }
                    }

                    // Called even when the upgrade was refused or already capped.
                    Global.UpdateCurrentHero();
                    

                    break;
                }
            }
            //更改通信状态
            http_State = HTTP_STATE.COMPLETE;
        }
    }

    //发起请求 (道具升级)
    public IEnumerator Send_1006(int itemId)
    {
        //更改通信状态
        http_State = HTTP_STATE.RUNNING;

        if (Global.IsWeb == true)
        {
            //构建查询条件
            ItemLevelUpRequest request = new ItemLevelUpRequest();

            // The item id goes out as text, and the reply names the item it upgraded together with
            // its new level.
            request.PlayerId = Global.playerData.playerID.ToString();
            request.TagType = "1006";
            request.LevelUpItemId = itemId.ToString();

            //发送请求
            string url = "http://" + Global.SERVERIP + "/Server.Proxy/ItemLevelUp.aspx";

            //添加请求到JSON
            string jsonStr = JsonMapper.ToJson(request);

            //编码
            byte[] byteStr = System.Text.Encoding.Default.GetBytes(jsonStr);

            WWW w = new WWW(url, byteStr);

            //等待回传
            while (!w.isDone)
                yield return new WaitForEndOfFrame();

            //检验通信结果
            if (w.error != null)
            {
                Debug.Log("错误:" + w.error);

                http_State = HTTP_STATE.ERROR;
            }
            else
            {
                ItemLevelUpResponse response = new ItemLevelUpResponse();
                try
                {
                    response = JsonMapper.ToObject<ItemLevelUpResponse>(w.text);
                }
                catch (System.Exception ue)
                {
                    Debug.Log(ue.Message);

                    http_State = HTTP_STATE.ERROR;
                }

                //检验回传结果
                if (response == null || response.TagType != "1006" || response.ResponseCode != "0")
                {
                    // Like the hero requests, a refused upgrade shows up only as ERROR, with no
                    // shortage dialog.
                    http_State = HTTP_STATE.ERROR;
                }
                else
                {
                    // A field the store can't parse leaves the state ERROR.
                    try
                    {
                        // The reply's item id picks which field receives ItemLevel: 1
                        // FangYuZhao_Level, 2 GongJiJiaSu_Level, 3 BingDong_Level, 4
                        // XuePing_Level, 5 ZhaDan_Level, 6 CiTie_Level, 7 BaoXiang_Level. Any
                        // other id changes nothing but still ends COMPLETE.
                        if (int.Parse(response.LevelUpItemId) == 1)
                        {
                            Global.FangYuZhao_Level = int.Parse(response.ItemLevel);
                        }
                        if (int.Parse(response.LevelUpItemId) == 2)
                        {
                            Global.GongJiJiaSu_Level = int.Parse(response.ItemLevel);
                        }
                        if (int.Parse( response.LevelUpItemId) == 3)
                        {
                            Global.BingDong_Level = int.Parse(response.ItemLevel);
                        }
                        if (int.Parse(response.LevelUpItemId) == 4)
                        {
                            Global.XuePing_Level = int.Parse(response.ItemLevel);
                        }
                        if (int.Parse(response.LevelUpItemId) == 5)
                        {
                            Global.ZhaDan_Level = int.Parse(response.ItemLevel);
                        }
                        if (int.Parse(response.LevelUpItemId) == 6)
                        {
                            Global.CiTie_Level = int.Parse(response.ItemLevel);
                        }
                        if (int.Parse(response.LevelUpItemId) == 7)
                        {
                            Global.BaoXiang_Level = int.Parse(response.ItemLevel);
                        }
                        //更改通信状态
                        http_State = HTTP_STATE.COMPLETE;
                    }
                    catch (System.Exception ue)
                    {
                        Debug.Log(ue.Message);

                        http_State = HTTP_STATE.ERROR;
                    }
                }
            }
        }
        else//单机
        {
            // Offline uses the same id-to-field mapping. Each item stops at level 5, and an id
            // outside 1 to 7 does nothing.
            if (itemId == 1)
            {
                if (Global.FangYuZhao_Level < 5)
                {
                    // ItemLevelUpCost deducts the jewels itself when they are enough and returns
                    // 0. A positive result is the shortfall, and the level stays put.
                    int lessJewel = ItemLevelUpCost(Global.FangYuZhao_Level);
                    if (lessJewel == 0)//钻石足够
                    {
                        Global.FangYuZhao_Level++;
                    }
                    else if (lessJewel > 0)//钻石不足
                    {
                        // The shortfall is shown in the dialog, yet the request still ends
                        // COMPLETE.
                        GameInterface.ShowDialog("对不起，您的钻石还需要 " + lessJewel + " 不足", null, null, true, -90f);
                    }
                }
            }
            else if (itemId == 2)
            {
                if (Global.GongJiJiaSu_Level < 5)
                {
                    int lessJewel = ItemLevelUpCost(Global.GongJiJiaSu_Level);
                    if (lessJewel == 0)//钻石足够
                    {
                        Global.GongJiJiaSu_Level++;
                    }
                    else if (lessJewel > 0)//钻石不足
                    {
                        GameInterface.ShowDialog("对不起，您的钻石还需要 " + lessJewel + " 不足", null, null, true, -90f);
                    }
                }
            }
            else if (itemId == 3)
            {
                if (Global.BingDong_Level < 5)
                {
                    int lessJewel = ItemLevelUpCost(Global.BingDong_Level);
                    if (lessJewel == 0)//钻石足够
                    {
                        Global.BingDong_Level++;
                    }
                    else if (lessJewel > 0)//钻石不足
                    {
                        GameInterface.ShowDialog("对不起，您的钻石还需要 " + lessJewel + " 不足", null, null, true, -90f);
                    }
                }
            }
            else if (itemId == 4)
            {
                if (Global.XuePing_Level < 5)
                {
                    int lessJewel = ItemLevelUpCost(Global.XuePing_Level);
                    if (lessJewel == 0)//钻石足够
                    {
                        Global.XuePing_Level++;
                    }
                    else if (lessJewel > 0)//钻石不足
                    {
                        GameInterface.ShowDialog("对不起，您的钻石还需要 " + lessJewel + " 不足", null, null, true, -90f);
                    }
                }
            }
            else if (itemId == 5)
            {
                if (Global.ZhaDan_Level < 5)
                {
                    int lessJewel = ItemLevelUpCost(Global.ZhaDan_Level);
                    if (lessJewel == 0)//钻石足够
                    {
                        Global.ZhaDan_Level++;
                    }
                    else if (lessJewel > 0)//钻石不足
                    {
                        GameInterface.ShowDialog("对不起，您的钻石还需要 " + lessJewel + " 不足", null, null, true, -90f);
                    }
                }
            }
            else if (itemId == 6)
            {
                if (Global.CiTie_Level < 5)
                {
                    int lessJewel = ItemLevelUpCost(Global.CiTie_Level);
                    if (lessJewel == 0)//钻石足够
                    {
                        Global.CiTie_Level++;
                    }
                    else if (lessJewel > 0)//钻石不足
                    {
                        GameInterface.ShowDialog("对不起，您的钻石还需要 " + lessJewel + " 不足", null, null, true, -90f);
                    }
                }
            }
            else if (itemId == 7)
            {
                if (Global.BaoXiang_Level < 5)
                {
                    int lessJewel = ItemLevelUpCost(Global.BaoXiang_Level);
                    if (lessJewel == 0)//钻石足够
                    {
                        Global.BaoXiang_Level++;
                    }
                    else if (lessJewel > 0)//钻石不足
                    {
                        GameInterface.ShowDialog("对不起，您的钻石还需要 " + lessJewel + " 不足", null, null, true, -90f);
                    }
                }
            }

            //更改通信状态
            http_State = HTTP_STATE.COMPLETE;
        }
    }

    //返回Item升级时缺少钻石（-1为未知钻石）
    int ItemLevelUpCost(int level)
    {
        // Prices by current level: 0 to 1 costs 160, 1 to 2 costs 480, 2 to 3 costs 1460, 3 to 4
        // costs 4350 and 4 to 5 costs 12800. With enough jewels the price is deducted and 0
        // returned; otherwise nothing is deducted and the gap is returned. For example, 300 jewels
        // at level 1 returns 180.
        if (level == 0)
        {
            if (Global.playerData.jewel >= 160)
            {
                Global.playerData.jewel -= 160;
                return 0;
            }
            else
            {
                return 160 - Global.playerData.jewel;
            }
        }
        else if (level == 1)
        {
            if (Global.playerData.jewel >= 480)
            {
                Global.playerData.jewel -= 480;
                return 0;
            }
            else
            {
                return 480 - Global.playerData.jewel;
            }
        }
        else if (level == 2)
        {
            if (Global.playerData.jewel >= 1460)
            {
                Global.playerData.jewel -= 1460;
                return 0;
            }
            else
            {
                return 1460 - Global.playerData.jewel;
            }
        }
        else if (level == 3)
        {
            if (Global.playerData.jewel >= 4350)
            {
                Global.playerData.jewel -= 4350;
                return 0;
            }
            else
            {
                return 4350 - Global.playerData.jewel;
            }
        }
        else if (level == 4)
        {
            if (Global.playerData.jewel >= 12800)
            {
                Global.playerData.jewel -= 12800;
                return 0;
            }
            else
            {
                return 12800 - Global.playerData.jewel;
            }
        }
        // Levels outside 0 to 4 charge nothing. Callers act only on 0 or a positive value, so this
        // result leaves the level unchanged.
        return -1;
    }

    //发生请求 (开始地图时：保存最远通关地图)
    public IEnumerator Send_1007()
    {

        //更改通信状态
        http_State = HTTP_STATE.RUNNING;

        if (Global.IsWeb == true)
        {
            //构建查询条件
            MaxMapLevelRequest request = new MaxMapLevelRequest();

            request.PlayerId = Global.playerData.playerID.ToString();
            request.TagType = "1007";
            // Sends the current map level as the new candidate maximum. The reply carries the full
            // hero list and the maximum level to keep.
            request.MaxMapLevel = Global.currentMapLevel.ToString();

            //发送请求
            string url = "http://" + Global.SERVERIP + "/Server.Proxy/MaxMapLevel.aspx";

            //添加请求到JSON
            string jsonStr = JsonMapper.ToJson(request);

            //编码
            byte[] byteStr = System.Text.Encoding.Default.GetBytes(jsonStr);

            WWW w = new WWW(url, byteStr);

            //等待回传
            while (!w.isDone)
                yield return new WaitForEndOfFrame();

            //检验通信结果
            if (w.error != null)
            {
                Debug.Log("错误:" + w.error);

                http_State = HTTP_STATE.ERROR;
            }
            else
            {
                MaxMapLevelResponse response = new MaxMapLevelResponse();
                try
                {
                    response = JsonMapper.ToObject<MaxMapLevelResponse>(w.text);
                }
                catch (System.Exception ue)
                {
                    Debug.Log(ue.Message);

                    http_State = HTTP_STATE.ERROR;
                }

                //检验回传结果
                if (response == null || response.TagType != "1007" || response.ResponseCode != "0")
                {
                    http_State = HTTP_STATE.ERROR;
                }
                else
                {               
                    // A field the store can't parse leaves the state ERROR.
                    try
                    {
                        // The whole hero list is rebuilt from the reply, as in the login request,
                        // before UpdateCurrentHero runs and maxMapLevel is set.
                        Global.playerData.herosList = new List<Hero>();
                        for (int i = 0; i < response.HerosList.Count; i++)
                        {
                            Hero hero = new Hero();
                            hero.id = int.Parse(response.HerosList[i].HeroId);
                            hero.level = int.Parse(response.HerosList[i].Level);
                            hero.starLevel = int.Parse(response.HerosList[i].StarLevel);
                            hero.killCount = int.Parse(response.HerosList[i].KillCount);
                            hero.isLocked = bool.Parse(response.HerosList[i].IsLocked);

                            Global.playerData.herosList.Add(hero);
                        }
                        Global.UpdateCurrentHero();

                        Global.maxMapLevel = int.Parse(response.MaxMapLevel);

                        //更改通信状态
                        http_State = HTTP_STATE.COMPLETE;
                    }
                    catch (System.Exception ue)
                    {
                        Debug.Log(ue.Message);

                        http_State = HTTP_STATE.ERROR;
                    }
                }
            }

        }
        else//单机
        {
            // The maximum only rises. Entering map 4 with maxMapLevel 3 sets it to 4 and calls
            // UpdateHerosByMaxMapLevel, while a map at or below the maximum changes nothing.
            if (Global.currentMapLevel > Global.maxMapLevel)
            {
                Global.maxMapLevel = Global.currentMapLevel;
                Global.UpdateHerosByMaxMapLevel();

            }

            //更改通信状态
            http_State = HTTP_STATE.COMPLETE;
        }
    }
    
    #endregion

}//HttpManager
