/*
 * Runs the LoadMap scene through GameTest's Launch and checks what a first and a later login leave
 * in Global, in the tutorial's pages, in gamelog.txt and in the save file. Each test starts from
 * the fresh engine, statics and data folder that the base constructor sets up, so a test's first
 * Launch never finds a save. A panel counts as shown or hidden by its local z: the tutorial is at
 * -6 when open and 20 when closed, and a page is at -1 in front and 20 behind.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The LoadMap scene, its login (Send_1001 offline), its tutorial and the log.</summary>
public class LaunchTests : GameTest
{
    static float Z(string path)
    {
        return Find(path).transform.localPosition.z;
    }

    [Fact]
    public void FirstLaunchMakesEightHeroesWithOnlyTheFirstUnlockedAndOpensTheTutorial()
    {
        Launch();

        // Range(110101, 8) yields 110101 to 110108, compared in list order, and only the first of
        // them is unlocked.
        Assert.Equal(Enumerable.Range(110101, 8), Global.playerData.herosList.Select(h => h.id));
        Assert.Equal(new[] { 110101 }, Global.playerData.herosList.Where(h => !h.isLocked).Select(h => h.id));
        Assert.Equal(110101, Global.currentHero.id);
        Assert.Equal(-6f, Z("Teach"));
        Assert.Equal(-6f, Z("Back"));
        Assert.False(Global.IsFirst);
    }

    [Fact]
    public void LaterLaunchBringsTheSaveBackWithoutTheTutorial()
    {
        Launch();
        string playerId = Global.playerData.playerID;
        Global.playerData.jewel = 1234;
        Global.playerData.herosList[2].isLocked = false;
        Global.playerData.herosList[2].level = 7;
        Global.playerData.herosList[2].starLevel = 3;
        Global.playerData.herosList[2].killCount = 42;
        Global.ZhaDan_Level = 4;
        Global.maxMapLevel = 5;
        // Escape opens the quit dialog, and its ok button both asks to quit and writes the save,
        // which the next check finds by the player ID.
        Key(KeyCode.Escape);
        Click("Main Camera/Dialog(Clone)/6_an1_1");
        Assert.True(Engine.QuitRequested);
        Assert.Contains("\"PlayerId\":\"" + playerId + "\"", File.ReadAllText(Path.Combine(DataDir, Global.saveFile)));

        // Only memory is reset here; the save file in DataDir survives, so the second Launch must
        // bring every changed value back from it.
        Engine.Reset();
        Global.playerData = new PlayerData();
        Global.ZhaDan_Level = 0;
        Global.maxMapLevel = 0;
        Example.Scenes.Register();
        Launch();

        Assert.Equal((playerId, 1234), (Global.playerData.playerID, Global.playerData.jewel));
        Hero hero = Global.playerData.herosList[2];
        Assert.Equal((110103, 7, 3, 42, false), (hero.id, hero.level, hero.starLevel, hero.killCount, hero.isLocked));
        // The next hero stays locked, so unlocks come back hero by hero from the save.
        Assert.True(Global.playerData.herosList[3].isLocked);
        Assert.Equal(4, Global.ZhaDan_Level);
        Assert.Equal(5, Global.maxMapLevel);
        Assert.Equal(20f, Z("Teach"));
    }

    [Fact]
    public void TutorialStepsThroughFivePagesClosesAfterTheLastAndReopens()
    {
        Launch();
        GameObject[] pages = Find("LoadScene").GetComponent<LoadScene_UpdataUI>().teachPicture;

        // Each right click moves teachPage on by one, brings that page to -1 and sends the
        // previous one back to 20.
        for (int page = 1; page <= 4; page++)
        {
            Click("LoadScene_Right");
            Assert.Equal(page, Find("LoadScene").GetComponent<LoadScene_UpdataUI>().teachPage);
            Assert.Equal(-1f, pages[page].transform.localPosition.z);
            Assert.Equal(20f, pages[page - 1].transform.localPosition.z);
        }
        Click("LoadScene_Left");
        Assert.Equal(3, Find("LoadScene").GetComponent<LoadScene_UpdataUI>().teachPage);
        // From page 3 the first click reaches page 4, and the second, past the last page, closes
        // the tutorial and brings page 0 forward again.
        Click("LoadScene_Right");
        Click("LoadScene_Right");
        Assert.Equal(20f, Z("Teach"));
        Assert.Equal(-1f, Z("Back"));
        Assert.Equal(-1f, pages[0].transform.localPosition.z);

        Click("LoadScene_Teach");
        Assert.Equal(-6f, Z("Teach"));
        Click("LoadScene_CloseTeach");
        Assert.Equal(20f, Z("Teach"));
        Click("LoadScene_Left");
        Assert.Equal(0, Find("LoadScene").GetComponent<LoadScene_UpdataUI>().teachPage);
    }

    [Fact]
    public void EveryLogLineIsAppendedToTheGameLog()
    {
        Launch();
        Debug.Log("first line");
        Debug.Log("second line");

        string log = File.ReadAllText(Path.Combine(DataDir, "gamelog.txt"));
        // Log lines are written one after another with no separator between them.
        Assert.Contains("first linesecond line", log);
    }

    [Fact]
    public void SaveKeepsEveryValueAsAStringAndACorruptSaveStopsTheLogin()
    {
        Launch();
        Global.playerData.coin = 9;
        Global.MaxKillcount = 31;
        Global.Save_GameData();
        // Saving twice still leaves one line, so each save replaces the file; numbers and booleans
        // are all stored as quoted strings.
        Global.Save_GameData();

        string[] lines = File.ReadAllLines(Path.Combine(DataDir, Global.saveFile));
        Assert.Single(lines);
        Assert.Contains("\"Coin\":\"9\"", lines[0]);
        Assert.Contains("\"MaxKillcount\":\"31\"", lines[0]);
        Assert.Contains("\"IsLocked\":\"False\"", lines[0]);

        // Send_1001 is an iterator: its first MoveNext reads the save and throws on the coin value
        // that cannot be parsed, leaving HTTPSTATE at RUNNING, so the login never completes.
        File.WriteAllText(Path.Combine(DataDir, Global.saveFile), lines[0].Replace("\"Coin\":\"9\"", "\"Coin\":\"nine\""));
        HttpManager http = new HttpManager();
        Assert.Throws<System.FormatException>(() => http.Send_1001().MoveNext());
        Assert.Equal(HTTP_STATE.RUNNING, http.HTTPSTATE);
    }
}
