/*
 * Drives the battle maps end to end. Each test logs in through GameTest's Launch, reaches a map
 * either by the menu clicks or by setting Global's party, next scene and map level and loading the
 * scene directly, then advances simulated time with Run and acts through Key, Click and Call. It
 * finally asserts on scene objects, Global fields, the save file and the log. BattleTest supplies
 * the shared helpers: it captures every logged message, spawns held monster chains through
 * GameInterface, forces drops by rewriting drop weights, and fakes a cleared wave by reporting
 * each pending chain's death to GameScene. Many Run durations sit just before or after spawn
 * intervals, fades and countdowns, so timing changes in the game need matching waits here.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Example;
using Together;
using UnityEngine;
using Xunit;

/// <summary>
/// A battle map started after the login: Map01 with the first hero through the menu and WaitMap,
/// as the player enters it; another map or party loaded as WaitMap loads it, with the party the
/// menu would have chosen.
/// </summary>
public abstract class BattleTest : GameTest
{
    /// <summary>
    /// Holds every message that reaches Application.logMessageReceived, in order. The ad, banner
    /// and analytics tests search it for their TGSDK and TalkingData lines.
    /// </summary>
    protected readonly List<string> Log = new List<string>();

    protected BattleTest()
    {
        // The handler is attached in the constructor so that messages from Launch onward are
        // caught. xUnit builds a fresh instance for each test, so each test gets its own list.
        Application.logMessageReceived += (text, stack, type) => Log.Add(text);
    }

    /// <summary>Logs in, then enters the map.</summary>
    protected void StartMap(string map = "Map01", params int[] party)
    {
        Launch();
        // Only the default Map01 with the default party goes through the real menu path. Any other
        // map or party is loaded directly by Enter.
        if (map == "Map01" && party.Length == 0)
        {
            Click("LoadScene_EnterStartMap");
            Run(0.1f);
            Click("StartScene_EnterWaitScene");
            // This is long enough for the wait scene to move on to Map01, which the next line
            // checks.
            Run(3.1f);
            Assert.Equal("Map01", Engine.ActiveScene);
            return;
        }
        Enter(map, party);
    }

    /// <summary>Loads the map as WaitMap would, after the login, with the party chosen in the menu.</summary>
    protected static void Enter(string map = "Map01", params int[] party)
    {
        // An empty party becomes the single hero 110101, and each id becomes a level-1, one-star
        // Hero. For example, Enter("Map05") plays 110101 alone, while Enter("Map01", 110101,
        // 110102) plays two heroes.
        Global.currentHerosList = (party.Length == 0 ? new[] { 110101 } : party).Select(id => new Hero { id = id, level = 1, starLevel = 1 }).ToList();
        Global.nextScene = map;
        Global.currentMapLevel = 0;
        Application.LoadLevel(map);
        // A tenth of a second lets the scene load and its scripts start before callers touch
        // Player, Nodes or Scene.
        Run(0.1f);
    }

    /// <summary>The player's chain: its head and its nodes.</summary>
    protected static MoveForDirection Player { get { return GameInterface.player; } }
    /// <summary>
    /// The tests read Nodes[0] as the head hero and Nodes[1] as the one trailing it; the list
    /// shrinks as nodes die, and it is empty after a defeat.
    /// </summary>
    protected static List<GameObject> Nodes { get { return GameInterface.player.nodes; } }
    /// <summary>
    /// Both are looked up through the camera object on every use, so they keep working after a
    /// scene reload.
    /// </summary>
    protected static GameScene Scene { get { return Find("Main Camera").GetComponent<GameScene>(); } }
    protected static MapMonsterInfo Info { get { return Find("Main Camera").GetComponent<MapMonsterInfo>(); } }

    protected static Node Unit(GameObject go)
    {
        return go.GetComponent<Node>();
    }

    /// <summary>The digits a Number readout shows.</summary>
    protected static string Digits(string path)
    {
        return Look.Digits(Find(path).GetComponent<Number>());
    }

    /// <summary>The wave's progress bar: the share killed, then the countdown.</summary>
    protected static float Bar()
    {
        // The bar's width is its x scale. It reads 1 when the countdown starts, about 0.5 halfway
        // through it, and 1 - 2/3 in the kill test after two chains die.
        return Find("Main Camera/backSceneUI/youxijindu/7_1_0").transform.localScale.x;
    }

    /// <summary>Stops the map's own spawns and holds the player's chain where it is.</summary>
    protected static void Hold()
    {
        // With monsterMax at 0 no further chains spawn, because the spawn test shows each spawn
        // lowering that count by one.
        Info.monsterMax = 0;
        Player.Stop();
    }

    /// <summary>One-node monster chains made as MonsterFactory makes them, started and held at the given spots.</summary>
    protected static List<MoveForDirection> Monsters(int id, params Vector2[] spots)
    {
        List<MoveForDirection> chains = spots.Select(s =>
        {
            GameObject head = GameInterface.CreateOther(new Vector3(s.x, s.y, -0.6f));
            GameInterface.AddHero(head, id, "monster");
            return head.GetComponent<MoveForDirection>();
        }).ToList();
        // The chains first get two frames to start; only then are they stopped and their head
        // nodes put back on the requested spots, which start-up movement could have shifted.
        Run(0.04f);
        for (int i = 0; i < spots.Length; i++)
        {
            chains[i].Stop();
            chains[i].nodes[0].transform.position = spots[i];
        }
        return chains;
    }

    /// <summary>Runs the chain, just started, into the top wall without a shield: the defeat panel shows.</summary>
    protected static void Lose()
    {
        // This gives 2.2 seconds for a chain started from the map's start spot to reach the top
        // wall; the shield test sees the head at y 3.74 within the same time.
        Run(2.2f);
        Assert.Empty(Nodes);
        // This is called only for its check that the defeat panel exists.
        Find("Main Camera/gameOverPFB(Clone)");
    }

    /// <summary>The whole wave killed before it spawns: no more spawns, each chain's death told to GameScene.</summary>
    protected static void ClearWave()
    {
        // monsterMax counts the chains still to spawn. It is zeroed first so nothing spawns
        // meanwhile, then one DeadMonster call per counted chain reports the whole wave killed,
        // which is three calls on a fresh Map01.
        int chains = Info.monsterMax;
        Info.monsterMax = 0;
        for (int i = 0; i < chains; i++)
        {
            Scene.DeadMonster();
        }
    }

    /// <summary>A kill's drop forced to one item type, made by GameScene.CreateItem at that spot.</summary>
    protected static GameObject Drop(ItemType type, Vector3 at)
    {
        // Every hero weight is zeroed, the chosen item type gets int.MaxValue and every other item
        // 0, so the roll can only land on that type.
        foreach (DropWeights w in Scene.heroDropManager.weights)
        {
            w.ratept = 0;
        }
        foreach (DropWeights w in Scene.itemDropManager.weights)
        {
            w.ratept = w.dropItem.type == type ? int.MaxValue : 0;
        }
        Scene.CreateItem(at);
        // The new drop is taken to be the last root object, which holds only while CreateItem adds
        // one root and nothing else is created first.
        return Engine.Roots().Last();
    }
}

/// <summary>
/// Steering, walls, monsters, combat, drops, waves, defeat and pause, the battle's ads, its analytics
/// and the screen fit, as the map scenes
/// join the scripts.
/// </summary>
public class BattleJobTests : BattleTest
{
    /// <summary>
    /// Assert.Equal compares through Equals, which in these value types is exact, so forward must
    /// match these headings without tolerance.
    /// </summary>
    static readonly Vector3 Up = new Vector3(0, 1, 0);
    static readonly Vector3 Down = new Vector3(0, -1, 0);
    static readonly Vector3 Left = new Vector3(-1, 0, 0);
    static readonly Vector3 Right = new Vector3(1, 0, 0);

    [Fact]
    public void KeysJoystickAndArrowsTurnTheChainWithoutReversingAndTheNodesAndCameraFollow()
    {
        // Two heroes are used so that Nodes[1] exists to show the body trailing the head.
        StartMap("Map01", 110101, 110102);
        Run(0.3f);
        Assert.Equal(Up, Player.transform.forward);

        Key(KeyCode.D);
        Assert.Equal(Right, Player.transform.forward);
        // A would reverse a chain heading right, so the heading stays right.
        Key(KeyCode.A);
        Assert.Equal(Right, Player.transform.forward);
        Run(0.5f);
        Vector3 head = Player.transform.position;
        // While heading right, the second node sits 0.3 behind the head on x, level with it on y,
        // and the camera follows the head at z -5.
        Assert.Equal(head.x - 0.3f, Nodes[1].transform.position.x, 2);
        Assert.Equal(head.y, Nodes[1].transform.position.y, 2);
        Assert.Equal(new Vector3(head.x, head.y, -5), Camera.main.transform.position);

        Key(KeyCode.S);
        Assert.Equal(Down, Player.transform.forward);
        Key(KeyCode.A);
        Assert.Equal(Left, Player.transform.forward);
        Key(KeyCode.W);
        Assert.Equal(Up, Player.transform.forward);
        // A horizontal axis of 2 does not turn the chain but 5 turns it right, so the joystick's
        // turning threshold lies between those two values.
        bl_Joystick joystick = Find("PlayerControl").GetComponent<PlayerControl>().Joystick;
        joystick.Horizontal = 2;
        Run(0.04f);
        Assert.Equal(Up, Player.transform.forward);
        joystick.Horizontal = 5;
        Run(0.04f);
        Assert.Equal(Right, Player.transform.forward);
        joystick.Horizontal = 0;
        Call("PlayerControl", "ClickUp");
        Assert.Equal(Up, Player.transform.forward);
    }

    [Fact]
    public void TheWallSpendsAShieldChargeTurningAlongItThenTakesTheChain()
    {
        Launch();
        // Buying the shield before entering gives the chain one charge (freeMove 1) and puts the
        // shield effect on the head.
        Global.buyFangYuZhao = true;
        Enter();
        Assert.Equal(1, Global.freeMove);
        Assert.NotNull(Nodes[0].transform.Find("系统加防状态PFB(Clone)"));

        // Within 2.2 seconds the head meets the top wall. The charge is spent, the chain turns
        // right along the wall at y 3.74, and the shield effect is removed.
        Run(2.2f);
        Assert.Equal(0, Global.freeMove);
        Assert.Equal(3.74f, Player.transform.position.y, 3);
        Assert.Equal(Right, Player.transform.forward);
        Assert.Null(Nodes[0].transform.Find("系统加防状态PFB(Clone)"));
        Assert.Single(Nodes);

        // With no charge left, the next wall contact takes the chain: the nodes are gone, the head
        // is destroyed, and one frame later the defeat panel shows.
        Run(2);
        Assert.Empty(Nodes);
        Assert.True(Player == null);
        Run(0.02f);
        Find("Main Camera/gameOverPFB(Clone)");
    }

    [Fact]
    public void MonsterChainsSpawnAtIntervalsWanderAndFadeInBeforeTheyFight()
    {
        StartMap();
        Player.Stop();
        // Map01 starts with three chains to spawn and none yet on the map.
        Assert.Equal(3, Info.monsterMax);
        Assert.Empty(GameObject.FindGameObjectsWithTag("monster"));

        // The first chain spawns within 4.1 seconds and lowers monsterMax to 2.
        Run(4.1f);
        Assert.Equal(2, Info.monsterMax);
        GameObject monster = GameObject.FindGameObjectWithTag("monster");
        Assert.Equal("210101(Clone)", monster.name);
        MoveForDirection chain = Unit(monster).father.GetComponent<MoveForDirection>();
        Assert.NotNull(chain.GetComponent<AIMoveControl>());
        // A fresh monster is below half alpha and cannot attack yet, and the player's head is not
        // attacking.
        Assert.True(monster.GetComponent<Renderer>().material.color.a < 0.5f);
        Assert.True(monster.GetComponent<AttackForMonster>().stopAttack);
        Assert.False(Nodes[0].GetComponent<AttackForPlayer>().isAttack);
        Vector3 spawn = chain.transform.position;
        HashSet<Vector3> headings = new HashSet<Vector3>();
        // The loop collects headings over 150 frames of 0.02 seconds (3 s); seeing more than one
        // heading shows the AI turning as it wanders.
        for (int i = 0; i < 150; i++)
        {
            Run(0.02f);
            headings.Add(chain.transform.forward);
        }

        Assert.True(headings.Count > 1);
        Assert.NotEqual(spawn, chain.transform.position);
        // Once faded in, the monster is opaque and both sides fight.
        Assert.Equal(1f, monster.GetComponent<Renderer>().material.color.a);
        Assert.False(monster.GetComponent<AttackForMonster>().stopAttack);
        Assert.True(Nodes[0].GetComponent<AttackForPlayer>().isAttack);
        // One more second brings the next spawn, which leaves one chain still to come.
        Run(1);
        Assert.Equal(1, Info.monsterMax);
    }

    [Fact]
    public void AScriptedMapSpawnsItsRoundsInOrderAndASpeedOfZeroStandsStill()
    {
        StartMap("Map05");
        Player.Stop();

        Run(4.1f);
        GameObject first = GameObject.FindGameObjectWithTag("monster");
        // Map05's first scripted round is a frozen 210103, and the position check over the next
        // four seconds shows it never moves.
        Assert.Equal("210103(Clone)", first.name);
        Assert.True(Unit(first).isFrozen);
        Vector3 at = first.transform.position;
        Run(4);
        Assert.Equal(at, first.transform.position);
        GameObject[] monsters = GameObject.FindGameObjectsWithTag("monster");
        // By then the second round, a 210101, is out. The name check expects the tag search to
        // return the two monsters in spawn order, and the last two asserts show the unit's move
        // speed of 1 copied onto its chain.
        Assert.Equal(new[] { "210103(Clone)", "210101(Clone)" }, monsters.Select(m => m.name));
        Assert.Equal(1f, Unit(monsters[1]).moveSpeed);
        Assert.Equal(1f, Unit(monsters[1]).father.GetComponent<MoveForDirection>().speed);
    }

    [Fact]
    public void UnitsHitWhatIsInRangeAndDirectionAndTheDeadLeaveTheirChain()
    {
        // Hero 110106 fights alone here, so its reach and facing alone decide which monster is
        // hit.
        StartMap("Map01", 110106);
        Hold();
        // The head is placed at the origin with a two-node monster chain straight above it (front
        // at y 1.5, tail at y 1.2) and a lone monster to the side at x 1.8.
        Nodes[0].transform.position = Vector3.zero;
        GameObject head = GameInterface.CreateOther(new Vector3(0, 1.5f, -0.6f));
        GameObject front = GameInterface.AddHero(head, 210101, "monster");
        GameObject tail = GameInterface.AddHero(head, 210101, "monster");
        GameObject side = Monsters(210101, new Vector2(1.8f, 0))[0].nodes[0];
        head.GetComponent<MoveForDirection>().Stop();
        front.transform.position = new Vector3(0, 1.5f);
        tail.transform.position = new Vector3(0, 1.2f);

        // After 0.3 s only the tail, nearest in the hero's facing, has been hit. Its hp is 8 and
        // its bar shows 0.4, so it started at 20 (8 / 20 = 0.4); the front node and the side
        // monster are untouched.
        Run(0.3f);
        Assert.Equal(8, Unit(tail).hp);
        Assert.Equal(0.4f, tail.transform.Find("xuetiao(Clone)/top").localScale.x, 3);
        Assert.Equal((20, 20), (Unit(front).hp, Unit(side).hp));
        // Alpha falls to 0 in at least one of ten frames, showing the hit blink.
        Assert.Contains(0f, Enumerable.Range(0, 10).Select(i =>
        {
            Run(0.02f);
            return tail.GetComponent<Renderer>().material.color.a;
        }));

        // The dead tail leaves its chain, which keeps only front. The kill is counted and shown,
        // and an object with DelItem is left where the tail died, at (0, 1.2).
        Run(1.5f);
        Assert.True(tail == null);
        Assert.Equal(new[] { front }, head.GetComponent<MoveForDirection>().nodes);
        Assert.Equal(1, Global.killCount);
        Assert.Equal("1", Digits("Main Camera/backSceneUI/shadishu/NumberOne"));
        Assert.Contains(Engine.Roots(), r => r.GetComponent<DelItem>() != null && (Vector2)r.transform.position == new Vector2(0, 1.2f));

        // Three more seconds kill front too, and the emptied chain's head is destroyed. The side
        // monster is still out of reach at full hp.
        Run(3);
        Assert.True(head == null);
        Assert.Equal(2, Global.killCount);
        Assert.Equal("2", Digits("Main Camera/backSceneUI/shadishu/NumberOne"));
        Assert.Equal(1 - 2f / 3, Bar(), 3);
        Assert.Equal(20, Unit(side).hp);
        Assert.True(Unit(Nodes[0]).hp < 100);
        // The hero's losses come in steps of 4 (monster attack 6 less defence 2), so 100 minus its
        // hp is a multiple of 4.
        Assert.Equal(0, (100 - Unit(Nodes[0]).hp) % (6 - 2));
    }

    [Fact]
    public void AKillDropsAHeroThatJoinsTheChainOnTouchOrAnItemThatFadesAfterFiveSeconds()
    {
        StartMap();
        Hold();
        Vector3 ahead = Player.transform.position + new Vector3(0, 0.8f);
        // With seed 9, CreateItem's roll comes out as hero 110103, as the next asserts show.
        GameInterface.rand = new System.Random(9);
        Scene.CreateItem(ahead);
        GameObject hero = Engine.Roots().Last();
        Assert.Equal("110103", hero.name);
        Assert.NotNull(hero.GetComponent<HeroItem>());

        Run(0.1f);
        // A dropped hero stays where it was dropped.
        Assert.Equal((Vector2)ahead, (Vector2)hero.transform.position);
        // The chain runs 0.5 s into the hero waiting 0.8 ahead. The hero joins as the second node,
        // the team readout shows 2, and its weight in the hero pool is set to 0.
        Player.Run();
        Run(0.5f);
        Player.Stop();
        Assert.True(hero == null);
        Assert.Equal(new[] { "110101(Clone)", "110103(Clone)" }, Nodes.Select(n => n.name));
        Assert.Equal("2", Digits("Main Camera/backSceneUI/duiwushangxian/NumberThree1"));
        Assert.Equal(0, Scene.heroDropManager.weights.Single(w => w.dropItem.type == ItemType.Player && w.dropItem.item.name == "110103").ratept);

        // An Hp item away from the chain stays opaque for 4.9 s, has begun fading by 5.9 s, and is
        // gone by 8.9 s.
        GameObject item = Drop(ItemType.Hp, new Vector3(-3, -3));
        Run(4.9f);
        Assert.Equal(1f, item.GetComponent<Renderer>().material.color.a);
        Run(1);
        Assert.True(item.GetComponent<Renderer>().material.color.a < 1);
        Run(3);
        Assert.True(item == null);
    }

    [Fact]
    public void AClearedWaveSpillsGemsCountsDownAndTheDoubleRewardPaysTwiceAndMovesOn()
    {
        StartMap();
        // Clearing Map01's wave spills 100 gems and grants 100 shield charges, and the bar starts
        // the countdown full.
        ClearWave();
        Assert.Equal(100, GameObject.FindGameObjectsWithTag("stone").Length);
        Assert.Equal(100, Global.freeMove);
        Assert.Equal(1f, Bar());

        // Halfway through the countdown the moving chain has picked up some gems, and the stone
        // readout matches stoneCount.
        Run(2.5f);
        Assert.Equal(0.5f, Bar(), 1);
        Assert.True(Global.stoneCount > 0);
        Assert.Equal(Global.stoneCount.ToString(), Digits("Main Camera/backSceneUI/zhuanshishu/NumberTwo"));
        Assert.Single(Nodes);
        // At about 5.1 s the reward dialog pauses the game and the play button shows.
        Run(2.6f);
        Assert.Equal(0f, Time.timeScale);
        Find("Main Camera/UI/PlayStop/play");
        int stones = Global.stoneCount;

        // Ok takes the double reward: jewels become twice the stones and the stone count resets.
        // The save file records the new jewel count, and the next frame goes to WaitMap bound for
        // Map02 with the same party.
        Call("JumpMapDialog", "Ok");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(2 * stones, Global.playerData.jewel);
        Assert.Equal(0, Global.stoneCount);
        Assert.Contains("\"Jewel\":\"" + 2 * stones + "\"", File.ReadAllText(Path.Combine(DataDir, Global.saveFile)));
        Run(0.02f);
        Assert.Equal("WaitMap", Engine.ActiveScene);
        Assert.Equal(("Map01", "Map02"), (Global.oldScene, Global.nextScene));
        Assert.Equal(new[] { 110101 }, Global.currentHerosList.Select(h => h.id));
    }

    [Fact]
    public void DefeatShowsTheRunAndTheBestsAndReviveBringsTheChainBackPaused()
    {
        StartMap();
        // The run beats the stone best (7 against 5) but not the kill best, and the panel still
        // shows the bests as stored.
        Global.killCount = 12;
        Global.stoneCount = 7;
        Global.MaxKillcount = 30;
        Global.MaxStoneCount = 5;
        Lose();
        Assert.Equal(("12", "7"), (Digits("Main Camera/gameOverPFB(Clone)/KillCount"), Digits("Main Camera/gameOverPFB(Clone)/StoneCount")));
        Assert.Equal(("30", "5"), (Digits("Main Camera/gameOverPFB(Clone)/MaxKillCount"), Digits("Main Camera/gameOverPFB(Clone)/MaxStoneCount")));

        // Revive removes the panel and brings the chain back with its first hero, paused. After
        // Play the chain moves up again, and the kill count is kept.
        Click("Main Camera/gameOverPFB(Clone)/revive");
        Run(0.02f);
        Assert.Null(GameObject.Find("Main Camera/gameOverPFB(Clone)"));
        Assert.Equal(new[] { "110101(Clone)" }, Nodes.Select(n => n.name));
        Assert.Equal(0f, Time.timeScale);
        Call("PlayStop", "Play");
        Run(0.5f);
        Assert.True(Player.transform.position.y > 0.5f);
        Assert.Equal(12, Global.killCount);
    }

    [Fact]
    public void PlayStopAndTheKeysPauseAndResumeAndEscapeAsksBeforeQuitting()
    {
        StartMap();
        // Stop pauses and hides the stop button, and the chain stays put over 0.5 s of run time.
        Call("PlayStop", "Stop");
        Assert.Equal(0f, Time.timeScale);
        Assert.Null(GameObject.Find("Main Camera/UI/PlayStop/stop"));
        Vector3 at = Player.transform.position;
        Run(0.5f);
        Assert.Equal(at, Player.transform.position);
        Call("PlayStop", "Play");
        Assert.Equal(1f, Time.timeScale);
        Find("Main Camera/UI/PlayStop/stop");

        // P pauses and O resumes.
        Key(KeyCode.P);
        Assert.Equal(0f, Time.timeScale);
        Key(KeyCode.O);
        Assert.Equal(1f, Time.timeScale);

        // Escape pauses and opens the quit dialog. The 6_an2_1 button closes it and resumes
        // without quitting; 6_an1_1 requests the quit.
        Key(KeyCode.Escape);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("是否退出游戏？", DialogText());
        Click("Main Camera/Dialog(Clone)/6_an2_1");
        Run(0.02f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(DialogText());
        Assert.False(Engine.QuitRequested);
        // The jewel count set just before quitting is found in the save file, so quitting saves
        // first.
        Global.playerData.jewel = 77;
        Key(KeyCode.Escape);
        Click("Main Camera/Dialog(Clone)/6_an1_1");
        Assert.True(Engine.QuitRequested);
        Assert.Contains("\"Jewel\":\"77\"", File.ReadAllText(Path.Combine(DataDir, Global.saveFile)));
    }

    [Fact]
    public void Map12AndMap21OpenWithTheInterstitialAndWaitPausedForPlay()
    {
        // Map11 opens without the interstitial and runs unpaused.
        StartMap("Map11");
        Assert.Equal(1f, Time.timeScale);
        Assert.DoesNotContain("[TGSDK] ShowAd YOUR_INTERSTITIAL_SCENE_ID", Log);

        // Map12 and Map21 each show the interstitial on entry and stay paused until Play.
        foreach (string map in new[] { "Map12", "Map21" })
        {
            Log.Clear();
            Enter(map);
            Assert.Contains("[TGSDK] ShowAd YOUR_INTERSTITIAL_SCENE_ID", Log);
            Assert.Equal(0f, Time.timeScale);
            Find("Main Camera/UI/PlayStop/play");
            Call("PlayStop", "Play");
            Assert.Equal(1f, Time.timeScale);
        }
    }

    [Fact]
    public void WithoutAdsTheInterstitialReviveAndDoubleRewardFallBack()
    {
        // With no served scenes, no ad is shown. Map21 starts unpaused, revive leaves the panel up
        // with no chain, and the settlement pays without doubling.
        TGSDK.ServedScenes = new List<string>();
        StartMap("Map21");
        Assert.Equal(1f, Time.timeScale);
        Assert.DoesNotContain(Log, line => line.StartsWith("[TGSDK] ShowAd"));

        Lose();
        Click("Main Camera/gameOverPFB(Clone)/revive");
        Run(0.1f);
        Find("Main Camera/gameOverPFB(Clone)");
        Assert.Empty(Nodes);
        Assert.Equal(1f, Time.timeScale);

        Enter("Map21");
        Player.Stop();
        // With the head held at (3.3, 3.3), the jewels paid equal the 10 stones set, paid once,
        // and the run moves on to WaitMap bound for Map01.
        Nodes[0].transform.position = new Vector3(3.3f, 3.3f);
        Global.stoneCount = 10;
        ClearWave();
        Run(5.2f);
        Assert.Equal("WaitMap", Engine.ActiveScene);
        Assert.Equal("Map01", Global.nextScene);
        Assert.Equal(10, Global.playerData.jewel);
        Assert.Equal(0, Global.stoneCount);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void AnalyticsReportEachMapCompletedBegunAndFailed()
    {
        StartMap();
        ClearWave();
        Run(5.1f);
        Call("JumpMapDialog", "Cancel");
        Run(3.2f);
        Assert.Equal("Map02", Engine.ActiveScene);
        Lose();
        Click("Main Camera/gameOverPFB(Clone)/restart");

        // This traces Map01 cleared and settled with Cancel, then Map02 lost and restarted.
        // Exactly these four mission lines are logged, in order, once trailing spaces are trimmed.
        Assert.Equal(new[] { "[TalkingData] mission begin Map01", "[TalkingData] mission completed Map01", "[TalkingData] mission begin Map02", "[TalkingData] mission failed Map02" },
            Log.Where(line => line.StartsWith("[TalkingData] mission")).Select(line => line.TrimEnd()));
    }

    [Fact]
    public void TheBackgroundAndTheUIFitTheScreenAndTheBannerIsClosedOnTheMap()
    {
        StartMap();
        try
        {
            // The expected values fit these rules: orthographic size is height / 200 (720 gives
            // 3.6, 1080 gives 5.4). The background scales x by width / 1280 and y by height / 720
            // (640 x 320 gives 0.5 and 0.444). The UI keeps 0.75 at both 16:9 sizes but drops to
            // 0.5 at 2:1.
            Assert.Equal(new Vector3(1, 1, 1), Find("Back").transform.localScale);
            Assert.Equal(3.6f, Camera.main.orthographicSize);
            Assert.Equal(new Vector3(0.75f, 0.75f, 1), Find("Main Camera/UI").transform.localScale);
            Screen.width = 1920;
            Screen.height = 1080;
            Run(0.02f);
            Assert.Equal(new Vector3(1.5f, 1.5f, 1), Find("Back").transform.localScale);
            Assert.Equal(5.4f, Camera.main.orthographicSize);
            Assert.Equal(new Vector3(0.75f, 0.75f, 1), Find("Main Camera/UI").transform.localScale);
            Screen.width = 640;
            Screen.height = 320;
            Run(0.02f);
            Assert.Equal(new Vector3(0.5f, 0.444f, 1), Find("Back").transform.localScale);
            Assert.Equal(new Vector3(0.5f, 0.5f, 1), Find("Main Camera/UI").transform.localScale);
        }
        finally
        {
            // Screen's size is static and shared, so it is restored to 1280 x 720 even when an
            // assert fails.
            Screen.width = 1280;
            Screen.height = 720;
        }
        // The banner is shown and later closed in the log, yet the example script still reports
        // isShowBanner.
        int shown = Log.IndexOf("[TGSDK] ShowAd YOUR_BANNER_SCENE_ID");
        Assert.True(shown >= 0 && shown < Log.LastIndexOf("[TGSDK] CloseBanner YOUR_BANNER_SCENE_ID"));
        Assert.True(ExampleScript.instance.isShowBanner);
    }
}

/// <summary>The rules the battle jobs rest on: contact, damage, splash, drops, pickups and the map's end.</summary>
public class BattleRuleTests : BattleTest
{
    [Fact]
    public void ContactWithAMonsterSpendsAShieldChargeOrKillsTheNode()
    {
        Launch();
        Global.buyFangYuZhao = true;
        Enter();
        Hold();
        GameObject monster = Monsters(210101, new Vector2(0, 3))[0].nodes[0];
        // The monster gets 3.1 s to fade in, after which the player attacks and the charge is
        // still there.
        Run(3.1f);
        Assert.True(Nodes[0].GetComponent<AttackForPlayer>().isAttack);
        Assert.Equal(1, Global.freeMove);

        // Putting the monster on the head spends the charge and removes the shield effect, but the
        // node survives; a further 0.1 s of contact kills it.
        monster.transform.position = Nodes[0].transform.position;
        Run(0.04f);
        Assert.Equal(0, Global.freeMove);
        Assert.Null(Nodes[0].transform.Find("系统加防状态PFB(Clone)"));
        Assert.Single(Nodes);
        Run(0.1f);
        Assert.Empty(Nodes);
    }

    [Fact]
    public void DamageIsAttackLessDefenceAndNeverBelowZero()
    {
        StartMap("Map01", 110105);
        Hold();
        GameObject hero = Nodes[0];
        // The automatic attack is disabled so that only the direct NearAttack call deals damage.
        hero.GetComponent<AttackForPlayer>().enabled = false;
        hero.transform.position = Vector3.zero;
        List<GameObject> monsters = Monsters(210101, new Vector2(0.6f, 0), new Vector2(0, 0.6f))
            .Concat(Monsters(210103, new Vector2(-0.6f, 0))).Select(c => c.nodes[0]).ToList();
        Unit(monsters[1]).defense = 20;

        hero.GetComponent<NearAttack>().Attack(monsters);
        // With 110105 hitting for 15, each 210101 of 20 hp with no extra defence drops to 5, and
        // the one given defence 20 takes 0 rather than a negative hit. The 210103 of 40 hp losing
        // 14 shows a defence of 1.
        Assert.Equal(new[] { 20 - 15, 20, 40 - 14 }, monsters.Select(m => Unit(m).hp));
        // The blade's animator got Play with hash 0, which this engine stores as text.
        Assert.Equal("0", hero.transform.Find("weapon(Clone)/blade").GetComponent<Animator>().state);
        // One bomb effect is created per monster hit.
        Assert.Equal(3, Engine.Roots().Count(r => r.name == "bombEffect(Clone)"));

        // Two seconds later a single new attack is made. After 1.1 s only its effect remains, so
        // the earlier three are gone, and after two more seconds none remain.
        Run(2);
        hero.GetComponent<NearAttack>().Attack(new List<GameObject> { monsters[1] });
        Run(1.1f);
        Assert.Single(Engine.Roots(), r => r.name == "bombEffect(Clone)");
        Run(2);
        Assert.DoesNotContain(Engine.Roots(), r => r.name == "bombEffect(Clone)");
    }

    [Fact]
    public void SplashSharesTheHitAmongMonstersNearItOrGivesThemTheHitAgain()
    {
        StartMap("Map01", 110102, 110104);
        Hold();
        Nodes[0].transform.position = new Vector3(-2, 0);
        Nodes[1].transform.position = new Vector3(2, 0);
        foreach (GameObject hero in Nodes)
        {
            hero.GetComponent<AttackForPlayer>().enabled = false;
        }
        List<MoveForDirection> chains = Monsters(210101, new Vector2(-2, 1), new Vector2(-1.5f, 1), new Vector2(2, 1), new Vector2(2.5f, 1), new Vector2(0, 1));
        List<Node> monsters = chains.Select(c => Unit(c.nodes[0])).ToList();
        foreach (Node m in monsters)
        {
            m.hp = 100;
        }

        Nodes[0].GetComponent<RemoteAttack>().Attack(new List<GameObject> { monsters[0].gameObject });
        Nodes[1].GetComponent<RemoteAttack>().Attack(new List<GameObject> { monsters[2].gameObject });
        Run(0.3f);
        // Each target loses the direct hit of 10 plus the splash. 110102's splash gives 5 to each
        // monster near the target, target included, while 110104's repeats the 10, so the
        // neighbours take only the splash and the monster at x 0 is out of both reaches.
        Assert.Equal(new[] { 100 - 10 - 5, 100 - 5, 100 - 10 - 10, 100 - 10, 100 }, monsters.Select(m => m.hp));
        Assert.Contains(Engine.Roots(), r => r.name == "bombEffect(Clone)" && (Vector2)r.transform.position == new Vector2(-2, 1));
        // 110104's hit also slows the chain to 0.25 from its usual 0.5. One second after a second
        // hit the slow has ended, and no object with Deceleration but no Node is left.
        Assert.True(chains[2].isDeceleration);
        Assert.Equal(0.25f, chains[2].speed);
        Nodes[1].GetComponent<RemoteAttack>().Attack(new List<GameObject> { monsters[2].gameObject });
        Run(1);
        Assert.False(chains[2].isDeceleration);
        Assert.Equal(0.5f, chains[2].speed);
        Assert.DoesNotContain(Engine.Roots(), r => r.GetComponent<Deceleration>() != null && r.GetComponent<Node>() == null);
    }

    [Fact]
    public void HeroDropsShareWhatTheNothingEntryLeavesAndItemsFollowTheirWeights()
    {
        StartMap();
        DropManager heroes = Scene.heroDropManager;
        // Tally rolls the pool the given number of times and counts results by hero id, item type
        // name or "nothing"; a negative share calls GetItem without a share.
        Dictionary<string, int> Tally(DropManager pool, int rolls, float share)
        {
            return Enumerable.Range(0, rolls).Select(i => share < 0 ? pool.GetItem() : pool.GetItem(share))
                .GroupBy(d => d.item == null ? "nothing" : d.type == ItemType.Player ? d.item.name : d.type.ToString())
                .ToDictionary(g => g.Key, g => g.Count());
        }

        // At share 0.5, only 110104 to 110108 and nothing come up, with nothing in 400 to 500 of
        // the 900 rolls.
        Dictionary<string, int> half = Tally(heroes, 900, 0.5f);
        Assert.Equal(new[] { "110104", "110105", "110106", "110107", "110108", "nothing" }, half.Keys.OrderBy(k => k));
        Assert.InRange(half["nothing"], 400, 500);
        Assert.InRange(half["110104"], 30, 70);
        Assert.InRange(half["110108"], 70, 130);
        Dictionary<string, int> eighth = Tally(heroes, 900, 0.125f);
        // The party's hero 110101 never drops until AddDropItem adds it, after which it comes up
        // about 100 times in 900.
        Assert.False(eighth.ContainsKey("110101"));
        Assert.InRange(eighth["110102"], 160, 220);
        heroes.AddDropItem(110101);
        Assert.InRange(Tally(heroes, 900, 0.125f)["110101"], 70, 130);
        // At share 1, GetItem returns null itself rather than a "nothing" entry.
        Assert.Null(heroes.GetItem(1));

        // The item pool has nine outcomes, with gold about 300 in 1100 rolls and baoxiang about
        // 100.
        Dictionary<string, int> items = Tally(Scene.itemDropManager, 1100, -1);
        Assert.Equal(9, items.Count);
        Assert.InRange(items["gold"], 250, 350);
        Assert.InRange(items["baoxiang"], 70, 130);
    }

    [Fact]
    public void InstantPickupsTakeEffectOnTouchWithTheirLevelBonus()
    {
        StartMap("Map01", 110101, 110103);
        Hold();
        Vector3 at = Nodes[0].transform.position;
        Nodes[1].transform.position = at + new Vector3(0, -1);

        // One Hp pickup at XuePing level 1 heals both nodes, the trailing one as well as the one
        // touching it.
        Global.XuePing_Level = 1;
        Unit(Nodes[0]).hp = 50;
        Unit(Nodes[1]).hp = 10;
        Drop(ItemType.Hp, at);
        Run(0.04f);
        Assert.Equal((100, 110), (Unit(Nodes[0]).hp, Unit(Nodes[1]).hp));

        // Two shield pickups stack to two charges, yet only one shield effect is left on the head.
        Drop(ItemType.hudun, at);
        Run(0.04f);
        Drop(ItemType.hudun, at);
        Run(0.04f);
        Assert.Equal(2, Global.freeMove);
        Assert.Single(Enumerable.Range(0, Nodes[0].transform.childCount), i => Nodes[0].transform.GetChild(i).name == "系统加防状态PFB(Clone)");

        // jinbi adds one coin to the run, gold adds one stone, and the stone readout shows it.
        Drop(ItemType.jinbi, at);
        Drop(ItemType.gold, at);
        Run(0.04f);
        Assert.Equal((1, 1), (Global.coinCurrentGame, Global.stoneCount));
        Assert.Equal("1", Digits("Main Camera/backSceneUI/zhuanshishu/NumberTwo"));

        Global.BaoXiang_Level = 1;
        Drop(ItemType.baoxiang, at);
        Run(0.04f);
        GameObject[] gems = GameObject.FindGameObjectsWithTag("stone");
        // A chest at BaoXiang level 1 spills 144 gems. Gems still lying plus stones picked up
        // since, less the one held before, make 12 * 12, and without a magnet none run to the
        // chain.
        Assert.Equal(12 * 12, gems.Length + Global.stoneCount - 1);
        Assert.DoesNotContain(gems, g => g.GetComponent<RunTo>() != null);

        // A bomb at ZhaDan level 2 reaches the monster 2.9 away but not the one 3.2 away.
        Global.ZhaDan_Level = 2;
        List<MoveForDirection> chains = Monsters(210101, new Vector2(at.x + 2.9f, at.y), new Vector2(at.x, at.y - 3.2f));
        Drop(ItemType.BoomItem, at);
        Run(0.04f);
        Assert.True(chains[0] == null);
        Assert.False(chains[1] == null);
    }

    [Fact]
    public void TimedPickupsTakeEffectOnTouchAndFreezeAndMagnetLastTenSecondsPlusTheirLevel()
    {
        StartMap();
        Hold();
        Vector3 at = Nodes[0].transform.position;
        MoveForDirection chain = Monsters(210101, new Vector2(3, -3))[0];
        // The monster fades in and is set running, and the chest spills gems for the magnet to act
        // on.
        Run(3.1f);
        chain.Run();
        Drop(ItemType.baoxiang, at);
        Run(0.04f);
        Global.BingDong_Level = 1;
        Global.CiTie_Level = 2;
        Global.GongJiJiaSu_Level = 1;
        GameObject boost = Drop(ItemType.AttackSpeed, at);
        Drop(ItemType.Freeze, at);
        Drop(ItemType.chitie, at);
        Run(0.04f);

        GameObject monster = chain.nodes[0];
        // AttackSpeed at level 1 doubles the attack speed. Freeze stops the chain, freezes the
        // unit, adds the freeze effect and stops its attacks, and the magnet sets every gem
        // running to the chain.
        Assert.Equal(2f, Nodes[0].GetComponent<AttackForPlayer>().attackSpeed);
        Assert.False(chain.isRun);
        Assert.True(Unit(monster).isFrozen);
        Assert.NotNull(monster.transform.Find("系统冰冻状态PFB(Clone)"));
        Assert.True(monster.GetComponent<AttackForMonster>().stopAttack);
        Assert.True(Global.magnet);
        Assert.All(GameObject.FindGameObjectsWithTag("stone"), g => Assert.NotNull(g.GetComponent<RunTo>()));
        // The head steps off the spot and back; the boost then reports 11 s, ten plus its level.
        Nodes[0].transform.position = at + new Vector3(0, 2);
        Run(0.04f);
        Nodes[0].transform.position = at;
        Run(0.04f);
        Assert.Equal(11, boost.GetComponent<PlusAttackSpeed>().plusAttackSpeedTime);

        // Freeze at level 1 lasts 11 s, still on at about 10.9 s and over by 11.1 s. The magnet at
        // level 2 outlasts it and is off by about 12.1 s.
        Run(10.8f);
        Assert.False(chain.isRun);
        Assert.True(Global.magnet);
        Run(0.2f);
        Assert.True(chain.isRun);
        Assert.False(Unit(monster).isFrozen);
        Assert.False(monster.GetComponent<AttackForMonster>().stopAttack);
        Run(1);
        Assert.False(Global.magnet);
    }

    [Fact]
    public void TheSettlementPaysTheStonesPlusTheHerosProfitBonus()
    {
        StartMap();
        // At hero level 30 the profit bonus on 250 stones is 170.
        Global.currentHero.level = 30;
        ClearWave();
        Run(5.1f);
        Global.stoneCount = 250;
        Global.playerData.jewel = 5;

        // Cancel pays the stones once plus the bonus, resumes, saves 425 jewels, and goes to
        // WaitMap the next frame.
        Call("JumpMapDialog", "Cancel");
        Assert.Equal(5 + 250 + 170, Global.playerData.jewel);
        Assert.Equal(0, Global.stoneCount);
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("\"Jewel\":\"425\"", File.ReadAllText(Path.Combine(DataDir, Global.saveFile)));
        Run(0.02f);
        Assert.Equal("WaitMap", Engine.ActiveScene);
    }

    [Fact]
    public void RestartStepsTheMapLevelBackSoWaitMapReplaysTheSameMap()
    {
        StartMap();
        Lose();

        // Restart sets the map level to -1 at once. WaitMap then shows 0, and after the wait Map01
        // loads again with the one-hero party.
        Click("Main Camera/gameOverPFB(Clone)/restart");
        Assert.Equal(-1, Global.currentMapLevel);
        Run(0.04f);
        Assert.Equal("WaitMap", Engine.ActiveScene);
        Assert.Equal(0, Global.currentMapLevel);
        Run(3.2f);
        Assert.Equal("Map01", Engine.ActiveScene);
        Assert.Equal(new[] { "110101(Clone)" }, Nodes.Select(n => n.name));
    }

    [Fact]
    public void ExitBanksTheRunKeepsTheBestsAndOpensTheMenuOrTheShop()
    {
        StartMap();
        Global.playerData.jewel = 10;
        Global.stoneCount = 40;
        Global.killCount = 9;
        Global.coinCurrentGame = 3;
        Global.MaxKillcount = 5;
        Global.MaxStoneCount = 100;
        Global.buyHP = true;
        Lose();

        // Exit banks 40 stones into jewels (10 + 40) and the run's coins and kills into player
        // data. It raises the kill best to 9 but keeps the stone best of 100, resets the run
        // counters and buyHP, and opens the start menu with the market closed.
        Click("Main Camera/gameOverPFB(Clone)/exit");
        Run(0.06f);
        Assert.Equal("startMap", Engine.ActiveScene);
        Assert.Equal((50, 3, 9), (Global.playerData.jewel, Global.playerData.coin, Global.playerData.herosList[0].killCount));
        Assert.Equal((9, 100), (Global.MaxKillcount, Global.MaxStoneCount));
        Assert.Equal((0, 0, 0), (Global.killCount, Global.stoneCount, Global.coinCurrentGame));
        Assert.Equal((-1, "Map01"), (Global.currentMapLevel, Global.nextScene));
        Assert.False(Global.StartScene_IsOpenMarket);
        Assert.False(Global.buyHP);

        Enter();
        Global.BingDong_Level = 2;
        Lose();
        // The market button exits the same way, then opens the market panel at z -6.
        Click("Main Camera/gameOverPFB(Clone)/market");
        Run(0.06f);
        Assert.Equal("startMap", Engine.ActiveScene);
        Assert.Equal(-6f, Find("UI/Market").transform.localPosition.z);
        Assert.Equal((50, 3), (Global.playerData.jewel, Global.playerData.coin));
        // At BingDong level 2, the Item3Star markers 1 and 2 sit at z -1 and marker 3 sits at z 1.
        Assert.Equal(new[] { -1f, -1f, 1f }, new[] { 1, 2, 3 }.Select(star => Find("Item3Star" + star).transform.localPosition.z));

        Global.playerData.jewel = 500;
        // Upgrading item 1 with 500 jewels costs 160 and raises FangYuZhao to level 1; leaving the
        // market moves the panel back to z 20.
        Click("StartScene_Maket_ItemUp1");
        Run(0.1f);
        Assert.Equal((1, 340), (Global.FangYuZhao_Level, Global.playerData.jewel));
        Click("StartScene_MaketReturn");
        Assert.Equal(20f, Find("UI/Market").transform.localPosition.z);
    }
}
