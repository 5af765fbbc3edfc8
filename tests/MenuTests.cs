/*
 * Drives the menu scene startMap and the WaitMap scene with clicks, key presses and Program.Run
 * calls, then checks Global, the hero list, the texts and z positions of named objects and the
 * lines of gamelog.txt. Enter and Press run a tenth of a second of frames after each click, so
 * requests and redraws finish before the checks; CloseDialog waits one frame for the dialog to go.
 * The first group follows each job from end to end, and the second checks the prices, caps, profit
 * bands, unlocks and refusals behind them. Whether ads are served depends on TGSDK.ServedScenes,
 * which the base constructor fills and the last test empties.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Example;
using Together;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The menu, its panels, ads and dialogs: the scenes startMap and WaitMap as the example joins them,
/// then the prices, caps, profit, unlocks and refusals those jobs rest on.
/// </summary>
public class MenuTests : GameTest
{
    /// <summary>The start button: into the menu.</summary>
    static void Enter()
    {
        Click("LoadScene_EnterStartMap");
        Run(0.1f);
    }

    /// <summary>A click, then the frames its request and redraw take.</summary>
    static void Press(string path)
    {
        Click(path);
        Run(0.1f);
    }

    /// <summary>Ok on the dialog on screen; it is gone a frame later.</summary>
    static void CloseDialog()
    {
        // 6_an1_1 is the dialog's ok button; the dialog is gone one frame later, so later checks
        // see no dialog.
        Click("Main Camera/Dialog(Clone)/6_an1_1");
        Run(0.02f);
    }

    static string Text(string path)
    {
        return Find(path).GetComponent<TextMesh>().text;
    }

    static float Z(string path)
    {
        return Find(path).transform.localPosition.z;
    }

    static string Digits(string path)
    {
        return Look.Digits(Find(path).GetComponent<Number>());
    }

    /// <summary>The seven shop items' levels, as a save brings them back.</summary>
    static void SetItemLevels(params int[] levels)
    {
        // Index i holds the level of shop item i + 1, as GetItemIdToLevel and the ItemUp buttons
        // read it: ItemUp1 raises the first entry and ItemUp4 the fourth.
        Global.FangYuZhao_Level = levels[0];
        Global.GongJiJiaSu_Level = levels[1];
        Global.BingDong_Level = levels[2];
        Global.XuePing_Level = levels[3];
        Global.ZhaDan_Level = levels[4];
        Global.CiTie_Level = levels[5];
        Global.BaoXiang_Level = levels[6];
    }

    static Hero Hero(int id)
    {
        // Returns null when no hero has the id, as after the carousel test removes 110103.
        return Global.playerData.herosList.Find(h => h.id == id);
    }

    string GameLog()
    {
        return File.ReadAllText(Path.Combine(DataDir, "gamelog.txt"));
    }

    static bool Shown(string path)
    {
        // Unlike Find, a missing object gives false here instead of failing the test.
        return GameObject.Find(path) != null;
    }

    // ---------------------------------------------------------------- jobs

    [Fact]
    public void StartButtonLoadsTheMenuAndReportsTheLogin()
    {
        Launch();
        Enter();

        Assert.Equal("startMap", Engine.ActiveScene);
        Assert.Contains("[TalkingData] login " + Global.playerData.playerID, GameLog());
    }

    [Fact]
    public void HeroPanelShowsTheSelectedHeroAndPlaceholdersForALockedOne()
    {
        Launch();
        Hero first = Hero(110101);
        first.level = 25;
        first.killCount = 42;
        first.starLevel = 2;
        Global.playerData.jewel = 1234;
        Global.playerData.coin = 5;
        Enter();

        // Level 25 falls in the band that starts at 41% on level 21 and adds 3 per level, so 41 +
        // 4 × 3 = 53%.
        Assert.Equal(new[] { "乌西雅", "25", "42", "53%", "+25%装甲", "1234", "5" },
            new[] { "TextName", "TextLevel", "TextFireScore", "TextProfit", "TextProperty", "TextJewel", "TextCoin" }.Select(Text));
        // At star 2 the first two stars are lit at -1.5 and the third is unlit at -0.5; the perk
        // of star 2 shows green and the next one white.
        Assert.Equal(new[] { -1.5f, -1.5f, -0.5f }, new[] { "Star1", "Star2", "Star3" }.Select(Z));
        Assert.Equal(Color.green, Find("Text_StarUP2").GetComponent<TextMesh>().color);
        Assert.Equal(Color.white, Find("Text_StarUP3").GetComponent<TextMesh>().color);
        Assert.Equal(-1f, Z("Tips_110101"));
        Assert.Equal(-0.5f, Z("TouXiang_110101"));

        // SelectHero1 steps on to the next hero, here the locked 110102, drawn with level 1, no
        // kills, 0% and a blank perk, and with its black portrait in front; the button then points
        // one hero further on.
        Press("StartScene_Button_SelectHero1");

        Assert.Equal(110102, Global.selectHeroId);
        Assert.Equal(new[] { "玛拉基", "1", "0", "0%", " " },
            new[] { "TextName", "TextLevel", "TextFireScore", "TextProfit", "TextProperty" }.Select(Text));
        Assert.Equal(-0.5f, Z("Star1"));
        Assert.Equal(-0.5f, Z("TouXiangBlack_110102"));
        Assert.Equal(0.5f, Z("TouXiang_110102"));
        Assert.Equal(-1.5f, Z("SelectHero1_110102"));
        Assert.Equal(110103, Find("StartScene_Button_SelectHero1").GetComponent<StartScene_Button_SelectHero>().selectHeroId);
    }

    [Fact]
    public void LevelUpCostsTheLevelTimesTenAndRedrawsThePanel()
    {
        Launch();
        Enter();
        Global.playerData.jewel = 100;
        Click("StartScene_OpenLevelUp");
        Run(0.02f);

        Assert.Equal(-6f, Z("LevelUp"));
        // A level costs ten times the current level: 10 at level 1 and 20 at level 2, so 100
        // jewels become 90.
        Assert.Equal("-10", Text("LevelUp_Cost"));

        Press("StartScene_Button_LevelUp");

        Assert.Equal((2, 90), (Hero(110101).level, Global.playerData.jewel));
        // The two profit texts show the profit of the current level and of the next one: 2% for
        // level 2 and 4% for level 3.
        Assert.Equal(new[] { "2", "-20", "2%", "4%", "90" },
            new[] { "TextLevel", "LevelUp_Cost", "Text_LevelUp_Pro1", "Text_LevelUp_Pro2", "TextJewel" }.Select(Text));
        Assert.Equal(("2", "3"), (Digits("Text_LevelUp_Level1"), Digits("Text_LevelUp_Level2")));
        Assert.Contains("[TalkingData] purchase levelup x1 for 10", GameLog());
    }

    [Fact]
    public void StarUpRaisesTheStarAndLightsItsPerks()
    {
        Launch();
        Enter();
        Global.playerData.jewel = 250;
        Click("StartScene_OpenStarLevelUp");
        Run(0.02f);

        Assert.Equal(-6f, Z("StarLevelUp"));
        // The first star costs 200, so 250 jewels become 50, and the next price shown is 600.
        Assert.Equal("-200", Text("StarLevelUp_Cost"));

        Press("StartScene_Button_StarUp");

        Assert.Equal((1, 50), (Hero(110101).starLevel, Global.playerData.jewel));
        Assert.Equal(new[] { "-600", "+25%攻击距离" }, new[] { "StarLevelUp_Cost", "TextProperty" }.Select(Text));
        // Stars and their bars are lit at -1.5 and unlit at -0.5; the Star15 marks are lit at -3.5
        // and unlit at -2.5.
        Assert.Equal(new[] { -1.5f, -0.5f, -1.5f, -0.5f, -3.5f, -2.5f },
            new[] { "Star1", "Star2", "StarUpTiao1", "StarUpTiao2", "Star15_1", "Star15_2" }.Select(Z));
        Assert.Equal(Color.green, Find("Text_StarUP1").GetComponent<TextMesh>().color);
    }

    [Fact]
    public void ShopDrawsEachItemsStarsAndRaisesItsLevelThenReturns()
    {
        Launch();
        SetItemLevels(0, 1, 2, 3, 4, 0, 1);
        Enter();
        Click("StartScene_OpenMaket");

        Assert.Equal(new[] { -6f, 20f, 20f, 20f }, new[] { "Market", "Book", "LevelUp", "StarLevelUp" }.Select(Z));
        // An item's price depends on its current level, from 160 at level 0 to 12800 at level 4;
        // with levels 0, 1, 2, 3, 4, 0, 1 each item costs the price at its index, so setting the
        // jewels to that price makes every buy end at 0.
        int[] prices = { 160, 480, 1460, 4350, 12800, 160, 480 };
        for (int id = 1; id <= 7; id++)
        {
            int level = Global.GetItemIdToLevel(id);
            // The number of an item's five stars that sit at -1 equals its level, both before and
            // after the buy.
            Assert.Equal(level, Enumerable.Range(1, 5).Count(star => Z("Item" + id + "Star" + star) == -1));
            Global.playerData.jewel = prices[id - 1];
            Press("StartScene_Maket_ItemUp" + id);

            Assert.Equal((level + 1, 0), (Global.GetItemIdToLevel(id), Global.playerData.jewel));
            Assert.Equal(level + 1, Enumerable.Range(1, 5).Count(star => Z("Item" + id + "Star" + star) == -1));
        }

        // Once the shop is closed, its buttons ignore presses: item 1 keeps the level of 1 the
        // loop gave it and the 1000 jewels stay.
        Click("StartScene_MaketReturn");
        Global.playerData.jewel = 1000;
        Press("StartScene_Maket_ItemUp1");

        Assert.Equal((20f, -1f), (Z("Market"), Z("Book")));
        Assert.Equal((1, 1000), (Global.FangYuZhao_Level, Global.playerData.jewel));
    }

    [Fact]
    public void ReturnHidesEachPanelAndItsButtonThenIgnoresPresses()
    {
        Launch();
        Enter();
        Global.playerData.jewel = 1000;
        foreach (string panel in new[] { "LevelUp", "StarLevelUp" })
        {
            Click("StartScene_Open" + panel);
            // After this button the panel sits at 20 and its cost text can no longer be found.
            Click("StartScene_" + panel + "_Retuen");
            Run(0.02f);

            Assert.Equal(20f, Z(panel));
            Assert.False(Shown(panel + "_Cost"));
        }
        // Both buy buttons now do nothing: no level, no star, no charge and no dialog.
        Press("StartScene_Button_LevelUp");
        Press("StartScene_Button_StarUp");

        Assert.Equal((1, 0, 1000), (Hero(110101).level, Hero(110101).starLevel, Global.playerData.jewel));
        Assert.Null(DialogText());
    }

    [Fact]
    public void MoneyAdGivesJewelsAndCoinsSavesAndRedraws()
    {
        Launch();
        Enter();
        // JiangLiJinBi opens MoneyDialog, and Cancel closes it with no reward.
        Click("JiangLiJinBi");
        Call("MoneyDialog", "Cancel");

        Assert.False(Shown("MoneyDialog"));
        Assert.Equal(0, Global.playerData.jewel);

        Click("JiangLiJinBi");
        // Ok pays 500 jewels and 2 coins, saves them, as the Jewel entry in the save file shows,
        // and redraws the texts.
        Call("MoneyDialog", "Ok");

        Assert.False(Shown("MoneyDialog"));
        Assert.Equal((500, 2), (Global.playerData.jewel, Global.playerData.coin));
        Assert.Equal(("500", "2"), (Text("TextJewel"), Text("TextCoin")));
        Assert.Contains("\"Jewel\":\"500\"", File.ReadAllText(Path.Combine(DataDir, Global.saveFile)));
    }

    [Fact]
    public void SkillAdRaisesTheStarWithoutCostAndShowsTheAd()
    {
        Launch();
        Enter();
        Click("StartScene_OpenStarLevelUp");
        // With no jewels, the star button offers SkillDialog instead of buying.
        Click("StartScene_Button_StarUp");
        Call("SkillDialog", "Cancel");

        Assert.False(Shown("SkillDialog"));
        Assert.Equal(0, Hero(110101).starLevel);

        Click("StartScene_Button_StarUp");
        // Ok raises the star at no cost and logs ShowAd for the skill scene; one frame later the
        // first star is drawn lit.
        Call("SkillDialog", "Ok");
        Run(0.02f);

        Assert.False(Shown("SkillDialog"));
        Assert.Equal((1, 0), (Hero(110101).starLevel, Global.playerData.jewel));
        Assert.Equal(-1.5f, Z("Star1"));
        Assert.Contains("[TGSDK] ShowAd YOUR_SKILL_SCENE_ID", GameLog());
    }

    [Fact]
    public void CarouselShowsModelsScrollsWrapsAndSelectsAnOwnedHero()
    {
        Launch();
        // 110103 is removed so that the carousel meets a hero who is missing from the list.
        Global.playerData.herosList.Remove(Hero(110103));
        Enter();
        const string row = "UI/StartMap/SelectHeros/";

        // The missing 110103 gets only a BW model, and its black cover sits in front at -0.6 while
        // 110102's sits behind at 0.5.
        Assert.True(Shown(row + "110102_C(Clone)"));
        Assert.True(Shown(row + "110103_BW(Clone)"));
        Assert.False(Shown(row + "110103_C(Clone)"));
        Assert.False(Shown(row + "110106_C(Clone)"));
        Assert.Equal((-0.6f, 0.5f), (Z("110103_Black"), Z("110102_Black")));
        Assert.Equal(-4f, Z("110101_Selected"));

        Transform heros = Find("SelectHeros").transform;
        SelectCount count = Find("SelectCount").GetComponent<SelectCount>();
        // The row moves 1.7 per hero: Right from the first hero wraps to 110108, which is seven
        // steps, 7 × -1.7 = -11.9; Left comes back to 0, and a second Left reaches 110102 at -1.7,
        // where the centred model is drawn at scale 8 and the others at 4.
        Click("SelectHerosRight");
        Assert.Equal((-11.9f, 110108), (heros.localPosition.x, count.selectCount));
        Click("SelectHerosLeft");
        Assert.Equal((0f, 110101), (heros.localPosition.x, count.selectCount));
        Click("SelectHerosLeft");
        Run(0.02f);
        Assert.Equal((-1.7f, 110102), (heros.localPosition.x, count.selectCount));
        Assert.Equal((8f, 4f), (Find(row + "110102_C(Clone)").transform.localScale.x, Find(row + "110101_C(Clone)").transform.localScale.x));

        Press("110102");
        Assert.Equal(110102, Global.selectHeroId);
        Assert.Equal("玛拉基", Text("TextName"));
        Assert.Equal(-4f, Z("110102_Selected"));

        // Pressing the hero who is missing from the list leaves the selection on 110102.
        Press("110103");
        Assert.Equal(110102, Global.selectHeroId);
    }

    [Fact]
    public void EnteringAMapShowsItsIntroRaisesTheMapLevelAndLoadsIt()
    {
        Launch();
        Enter();
        // Entering WaitMap brings Map01 and its intro to the front, keeps Map02 behind, sets the
        // backdrop's material and makes the selected hero the whole party.
        Press("StartScene_EnterWaitScene");

        Assert.Equal("WaitMap", Engine.ActiveScene);
        Assert.Equal(new[] { 0.4f, 20f, -1f, 2f }, new[] { "UI/OldMap/Map01", "UI/OldMap/Map02", "JieShao_Map01", "JieShao_Map02" }.Select(Z));
        Assert.Equal("Map01", Find("ChangeWaitMapBack").GetComponent<Renderer>().material.name);
        Assert.Equal(0, Global.currentMapLevel);
        Assert.Equal(new[] { 110101 }, Global.currentHerosIdList);
        Assert.Equal(new[] { 110101 }, Global.currentHerosList.Select(h => h.id));

        // The map loads between 2.5 and 3 seconds after entering, and its start is logged.
        Run(2.5f);
        Assert.Equal("WaitMap", Engine.ActiveScene);
        Run(0.5f);
        Assert.Equal("Map01", Engine.ActiveScene);
        Assert.Contains("[TalkingData] mission begin Map01", GameLog());
    }

    [Fact]
    public void DialogsShowOneAtATimeAndOkOrCancelRunTheirHandlersAndClose()
    {
        Launch();
        Enter();
        Click("StartScene_OpenLevelUp");
        Press("StartScene_Button_LevelUp");
        // With no jewels each press is refused; after the second refusal there is still only one
        // dialog under the camera, and it has no cancel button.
        Press("StartScene_Button_LevelUp");

        Assert.Equal("对不起，您的钻石不足", DialogText());
        Transform camera = Find("Main Camera").transform;
        Assert.Single(Enumerable.Range(0, camera.childCount), i => camera.GetChild(i).name == "Dialog(Clone)");
        Assert.False(Shown("Main Camera/Dialog(Clone)/6_an2_1"));
        CloseDialog();
        Assert.Null(DialogText());

        // Escape opens the quit dialog and stops time; its cancel button 6_an2_1 closes it, sets
        // the time scale back to 1 and asks for no quit.
        Key(KeyCode.Escape);
        Assert.Equal("是否退出游戏？", DialogText());
        Assert.Equal(0f, Time.timeScale);
        Click("Main Camera/Dialog(Clone)/6_an2_1");
        Run(0.02f);

        Assert.Null(DialogText());
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Engine.QuitRequested);
    }

    [Fact]
    public void BannerShowsOnceOutsideLoadMapAndTheTestPanelShowsTheChosenAd()
    {
        Launch();
        // isShowBanner goes false once the menu has shown the banner; with no ads served it stays
        // true.
        Assert.True(ExampleScript.instance.isShowBanner);
        Enter();
        Assert.False(ExampleScript.instance.isShowBanner);

        InputField sceneId = Find("ExampleScript/SceneId").GetComponent<InputField>();
        // LastScene from the first entry wraps to the banner scene, six NextScene steps reach the
        // skill scene, and the entry just before it is the one whose ShowAd pays 500 jewels and 2
        // coins.
        Call("ExampleScript", "LastScene");
        Assert.Equal("YOUR_BANNER_SCENE_ID", sceneId.text);
        for (int i = 0; i < 6; i++)
        {
            Call("ExampleScript", "NextScene");
        }
        Assert.Equal("YOUR_SKILL_SCENE_ID", sceneId.text);
        Call("ExampleScript", "LastScene");
        Call("ExampleScript", "ShowAd");
        Assert.Equal((500, 2), (Global.playerData.jewel, Global.playerData.coin));

        // One more step back reaches the revive scene, which both the test view and the banner
        // close are logged with.
        Call("ExampleScript", "LastScene");
        Call("ExampleScript", "ShowTestView");
        Call("ExampleScript", "CloseBanner");
        Assert.Contains("[TGSDK] ShowTestView YOUR_REVIVE_SCENE_ID", GameLog());
        Assert.Contains("[TGSDK] CloseBanner YOUR_REVIVE_SCENE_ID", GameLog());

        Press("StartScene_EnterWaitScene");
        Assert.Equal("WaitMap", Engine.ActiveScene);
        // Going on to WaitMap does not show the banner again, so its ShowAd is logged only once.
        Assert.Single(Regex.Matches(GameLog(), "ShowAd YOUR_BANNER_SCENE_ID"));
    }

    // ---------------------------------------------------------------- rules

    [Fact]
    public void LevelUpRefusesShortJewelsAndKeepsThem()
    {
        Launch();
        Enter();
        // At level 7 the price is 70: 69 jewels are refused and kept, while 70 buy the level and
        // leave 0.
        Hero(110101).level = 7;
        Global.playerData.jewel = 69;
        Click("StartScene_OpenLevelUp");
        Press("StartScene_Button_LevelUp");

        Assert.Equal("对不起，您的钻石不足", DialogText());
        Assert.Equal((7, 69), (Hero(110101).level, Global.playerData.jewel));

        CloseDialog();
        Global.playerData.jewel = 70;
        Press("StartScene_Button_LevelUp");

        Assert.Equal((8, 0), (Hero(110101).level, Global.playerData.jewel));
    }

    [Fact]
    public void StarPricesRiseFrom200To18000AndShortJewelsOfferTheSkillAd()
    {
        Launch();
        Enter();
        Click("StartScene_OpenStarLevelUp");
        // Each star has its own price; one jewel short opens SkillDialog and changes nothing,
        // while the exact price buys the star and leaves 0.
        int[] prices = { 200, 600, 2000, 6000, 18000 };
        for (int star = 0; star < 5; star++)
        {
            Run(0.02f);
            Assert.Equal("-" + prices[star], Text("StarLevelUp_Cost"));
            Global.playerData.jewel = prices[star] - 1;
            Press("StartScene_Button_StarUp");

            Assert.True(Shown("SkillDialog"));
            Assert.Equal((star, prices[star] - 1), (Hero(110101).starLevel, Global.playerData.jewel));

            Call("SkillDialog", "Cancel");
            Global.playerData.jewel = prices[star];
            Press("StartScene_Button_StarUp");

            Assert.Equal((star + 1, 0), (Hero(110101).starLevel, Global.playerData.jewel));
        }
        // After the fifth star the cost text shows the full-level mark and Star15_15 is lit at
        // -3.5.
        Assert.Equal("满级", Text("StarLevelUp_Cost"));
        Assert.Equal(-3.5f, Z("Star15_15"));
    }

    [Fact]
    public void ShortJewelsForAnItemTellTheMissingAmountAtEveryLevel()
    {
        Launch();
        SetItemLevels(0, 1, 2, 3, 4, 0, 0);
        Enter();
        Click("StartScene_OpenMaket");
        // Only items 1 to 5 are tried, since their levels of 0 to 4 use each price once; three
        // jewels short, the dialog names the missing 3.
        int[] prices = { 160, 480, 1460, 4350, 12800 };
        for (int id = 1; id <= 5; id++)
        {
            Global.playerData.jewel = prices[id - 1] - 3;
            Press("StartScene_Maket_ItemUp" + id);

            Assert.Equal("对不起，您的钻石还需要 3 不足", DialogText());
            Assert.Equal((id - 1, prices[id - 1] - 3), (Global.GetItemIdToLevel(id), Global.playerData.jewel));
            CloseDialog();
        }
    }

    [Fact]
    public void LevelStarAndItemStopAtTheirCaps()
    {
        Launch();
        Enter();
        Hero(110101).level = 98;
        Hero(110101).starLevel = 4;
        Global.XuePing_Level = 4;
        // 980 pays for level 98 to 99, 18000 for the fifth star and 12800 for item level 4 to 5,
        // with 1 jewel left at the end.
        Global.playerData.jewel = 980 + 18000 + 12800 + 1;

        Click("StartScene_OpenLevelUp");
        Press("StartScene_Button_LevelUp");
        // At the cap of 99 the cost text shows the full-level mark, and both profit texts show
        // 392% because there is no next level.
        Assert.Equal(new[] { "99", "满级", "392%", "392%" },
            new[] { "TextLevel", "LevelUp_Cost", "Text_LevelUp_Pro1", "Text_LevelUp_Pro2" }.Select(Text));
        // Each further press at a cap brings a refusal dialog and takes nothing: the caps are
        // level 99, star 5 and item level 5.
        Press("StartScene_Button_LevelUp");
        Assert.Equal("已经达到目前最高等级", DialogText());
        CloseDialog();

        Click("StartScene_OpenStarLevelUp");
        Press("StartScene_Button_StarUp");
        Assert.Equal(5, Hero(110101).starLevel);
        Press("StartScene_Button_StarUp");
        Assert.Equal("英雄已经达到目前最高星级", DialogText());
        CloseDialog();

        Click("StartScene_OpenMaket");
        Press("StartScene_Maket_ItemUp4");
        Assert.Equal(5, Global.XuePing_Level);
        Press("StartScene_Maket_ItemUp4");
        Assert.Equal("已经达到目前最高等级", DialogText());

        Assert.Equal((99, 5, 5, 1), (Hero(110101).level, Hero(110101).starLevel, Global.XuePing_Level, Global.playerData.jewel));
    }

    [Fact]
    public void ProfitFollowsTheLevelBands()
    {
        Launch();
        Enter();
        // Each row holds a level, its profit and the next level's profit. Profit rises by 2 per
        // level up to 20, then by 3, 4, 5 and 6 per level in the bands that start at 21, 41, 61
        // and 81: level 41 gives 98 + 4 = 102, level 81 gives 278 + 6 = 284, and level 99 shows
        // 392 in both texts.
        int[,] bands =
        {
            { 1, 0, 2 }, { 20, 38, 41 }, { 21, 41, 44 }, { 40, 98, 102 }, { 41, 102, 106 }, { 60, 178, 183 },
            { 61, 183, 188 }, { 80, 278, 284 }, { 81, 284, 290 }, { 98, 386, 392 }, { 99, 392, 392 },
        };
        for (int i = 0; i < bands.GetLength(0); i++)
        {
            Hero(110101).level = bands[i, 0];
            Press("110101");

            Assert.Equal((bands[i, 1] + "%", bands[i, 1] + "%", bands[i, 2] + "%"),
                (Text("TextProfit"), Text("Text_LevelUp_Pro1"), Text("Text_LevelUp_Pro2")));
        }
    }

    [Fact]
    public void ANewBestMapUnlocksTheHeroesOfThatProgress()
    {
        Launch();
        // Set before Enter, these make entering WaitMap a new best: both map levels become 3, the
        // first four heroes unlock and Map04's intro is shown before Map04 loads.
        Global.currentMapLevel = 2;
        Global.nextScene = "Map04";
        Enter();
        Press("StartScene_EnterWaitScene");

        Assert.Equal((3, 3), (Global.currentMapLevel, Global.maxMapLevel));
        Assert.Equal(new[] { 110101, 110102, 110103, 110104 }, Global.playerData.herosList.Where(h => !h.isLocked).Select(h => h.id));
        Assert.Equal(-1f, Z("JieShao_Map04"));
        Run(3);
        Assert.Equal("Map04", Engine.ActiveScene);
    }

    [Fact]
    public void ALockedHeroCanNeitherBeLevelledNorTakenIntoAMap()
    {
        Launch();
        Enter();
        // 110102 is locked on a first launch, so selecting it blocks the level-up panel, which
        // stays at 20, and blocks entering the map, which keeps startMap and leaves the party
        // empty.
        Press("StartScene_Button_SelectHero1");
        Press("StartScene_OpenLevelUp");

        Assert.Equal("此英雄未解锁", DialogText());
        Assert.Equal(20f, Z("LevelUp"));

        CloseDialog();
        Press("StartScene_EnterWaitScene");

        Assert.Equal("此英雄未解锁", DialogText());
        Assert.Equal("startMap", Engine.ActiveScene);
        Assert.Empty(Global.currentHerosList);
    }

    [Fact]
    public void WithoutAdsNoBannerShowsTheMoneyOfferGivesNothingAndShortStarsGetTheDialog()
    {
        // The list is emptied before Launch, so no ad is served from the start.
        TGSDK.ServedScenes = new List<string>();
        Launch();
        Enter();

        Assert.True(ExampleScript.instance.isShowBanner);
        Assert.DoesNotContain("[TGSDK] ShowAd", GameLog());

        Click("JiangLiJinBi");
        // Without an ad, Ok pays nothing and leaves MoneyDialog open; only Cancel closes it.
        Call("MoneyDialog", "Ok");
        Assert.True(Shown("MoneyDialog"));
        Assert.Equal((0, 0), (Global.playerData.jewel, Global.playerData.coin));
        Call("MoneyDialog", "Cancel");
        Assert.False(Shown("MoneyDialog"));

        Click("StartScene_OpenStarLevelUp");
        // Short of jewels for a star, the player gets the plain refusal dialog in place of the
        // SkillDialog offer.
        Press("StartScene_Button_StarUp");
        Assert.Equal("对不起，您的钻石不足", DialogText());
        Assert.False(Shown("SkillDialog"));
        Assert.Equal(0, Hero(110101).starLevel);
    }
}
