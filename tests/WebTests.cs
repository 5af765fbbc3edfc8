/*
 * Tests web mode by pointing Global at a Server started once for the class on a loopback port,
 * driving HttpManager's Send_ requests, and checking what lands in Global.playerData, the level
 * fields and PlayerID.txt. Send runs each request's coroutine to its end synchronously, so the
 * request has finished before any assertion reads state. The constructor runs before every test
 * and sets IsWeb and SERVERIP. Launch, Click, Run, Find and DataDir are inherited from GameTest.
 * The failure test moves SERVERIP between an unused port and two HttpListener pages, one serving
 * HTML and one serving JSON with non-numeric fields.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using GameServer;
using Xunit;

/// <summary>
/// Web mode: HttpManager's six requests go to the game-server stand-in on a free 127.0.0.1
/// port and their answers land in Global.
/// </summary>
public class WebTests : GameTest, IClassFixture<WebTests.ServerStandIn>
{
    /// <summary>The game-server stand-in in this process, started once for the tests of this class.</summary>
    public sealed class ServerStandIn : IDisposable
    {
        /// <summary>
        /// Chosen when xUnit builds the fixture, before the constructor below hands it to Server.
        /// </summary>
        public readonly int Port = FreePort();
        readonly Server server;

        public ServerStandIn()
        {
            // Started in the constructor, so it is already listening when the first test of the
            // class runs.
            server = new Server(Port);
            server.Start();
        }

        public void Dispose()
        {
            // xUnit calls Dispose once, after the last test of the class.
            server.Stop();
        }
    }

    /// <summary>
    /// xUnit builds a new instance for each test, so these settings are reapplied every time; the
    /// failure test overwrites SERVERIP afterwards.
    /// </summary>
    public WebTests(ServerStandIn server)
    {
        Global.IsWeb = true;
        Global.SERVERIP = "127.0.0.1:" + server.Port;
    }

    /// <summary>A 127.0.0.1 port nobody listens on.</summary>
    static int FreePort()
    {
        // Port 0 lets the OS pick any free loopback port, which is read back from LocalEndpoint
        // before the listener is stopped to release it.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>A server on a free 127.0.0.1 port that answers every request body with answer(body) until it is disposed.</summary>
    static HttpListener PageServer(Func<string, string> answer)
    {
        HttpListener listener = new HttpListener();
        // HttpListener requires the prefix to end in "/".
        listener.Prefixes.Add("http://127.0.0.1:" + FreePort() + "/");
        listener.Start();
        // A background thread does not keep the test process alive, and it serves one request at a
        // time.
        new Thread(() =>
        {
            try
            {
                while (true)
                {
                    // Blocks until a request arrives. Once the using block disposes the listener,
                    // this throws one of the two caught exceptions and the thread ends.
                    HttpListenerContext context = listener.GetContext();
                    // The whole body is read so that answer can inspect the request JSON. The
                    // noNumbers page parses TagType from it.
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    byte[] page = Encoding.UTF8.GetBytes(answer(body));
                    context.Response.OutputStream.Write(page, 0, page.Length);
                    context.Response.Close();
                }
            }
            catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException)
            {
            }
        }) { IsBackground = true }.Start();
        return listener;
    }

    /// <summary>Runs a request to its end as a poller's coroutine would, and returns the state it leaves.</summary>
    static HTTP_STATE Send(Func<HttpManager, IEnumerator> request)
    {
        // A fresh HttpManager per request, so HTTPSTATE reflects this request alone.
        HttpManager http = new HttpManager();
        IEnumerator steps = request(http);
        // Yielded values are ignored; the loop only spins until the enumerator is exhausted.
        while (steps.MoveNext())
        {
        }
        return http.HTTPSTATE;
    }

    static Hero First()
    {
        return Global.playerData.herosList[0];
    }

    string SavedId()
    {
        // Joining the lines drops a trailing newline, so the text compares equal to the bare id.
        return string.Join("\n", File.ReadAllLines(Path.Combine(DataDir, "PlayerID.txt")));
    }

    [Fact]
    public void LoginMakesANewPlayerOnTheServerAndWritesItsId()
    {
        // Nonzero values set before login show that a new player resets them to 0.
        Global.playerData.jewel = 5;
        Global.maxMapLevel = 9;
        Global.ZhaDan_Level = 2;
        Launch();

        // Range(110101, 8) yields 110101 through 110108.
        Assert.Equal(Enumerable.Range(110101, 8), Global.playerData.herosList.Select(h => h.id));
        Assert.Equal(new[] { 110101 }, Global.playerData.herosList.Where(h => !h.isLocked).Select(h => h.id));
        Assert.All(Global.playerData.herosList, h => Assert.Equal((1, 0, 0), (h.level, h.starLevel, h.killCount)));
        Assert.Equal(110101, Global.currentHero.id);
        Assert.Equal("Map01", Global.nextScene);
        Assert.Equal((0, 0, 0), (Global.playerData.jewel, Global.maxMapLevel, Global.ZhaDan_Level));
        Assert.NotEqual("-1", Global.playerData.playerID);
        Assert.Equal(Global.playerData.playerID, SavedId());
    }

    [Fact]
    public void LaterLoginBringsBackWhatTheServerKeptForTheSavedId()
    {
        Launch();
        string id = Global.playerData.playerID;
        // Level up to 2, star up to 1, one upgrade of item 7, an exit with 30 stones and 4 kills,
        // then map level 3. These are the values expected back after the reset below.
        Send(h => h.Send_1003());
        Send(h => h.Send_1005());
        Send(h => h.Send_1006(7));
        Global.stoneCount = 30;
        Global.killCount = 4;
        Send(h => h.Send_1004());
        Global.currentMapLevel = 3;
        Send(h => h.Send_1007());

        // Local state is wiped so that only the login answer can restore it.
        Global.playerData = new PlayerData();
        Global.BaoXiang_Level = 0;
        Global.maxMapLevel = 0;
        Assert.Equal(HTTP_STATE.COMPLETE, Send(h => h.Send_1001()));

        Assert.Equal(id, Global.playerData.playerID);
        Assert.Equal(id, SavedId());
        Assert.Equal((110101, 2, 1, 4, false), (First().id, First().level, First().starLevel, First().killCount, First().isLocked));
        Assert.Equal((30, 1, 3), (Global.playerData.jewel, Global.BaoXiang_Level, Global.maxMapLevel));
    }

    [Fact]
    public void HeroLevelUpTakesTheLevelTheServerAnswers()
    {
        Launch();
        Click("LoadScene_EnterStartMap");
        Run(0.1f);
        Click("StartScene_OpenLevelUp");
        // Two clicks take the first hero's level from 1 to 3.
        for (int i = 0; i < 2; i++)
        {
            Click("StartScene_Button_LevelUp");
            Run(0.04f);
        }

        Assert.Equal((3, 0, 0), (First().level, First().starLevel, First().killCount));
        Assert.Equal(3, Global.currentHero.level);
        Assert.Equal("3", Find("TextLevel").GetComponent<UnityEngine.TextMesh>().text);
        Assert.Equal(0, Global.playerData.jewel);
    }

    [Fact]
    public void HeroStarUpTakesTheStarTheServerAnswers()
    {
        Launch();

        Assert.Equal(HTTP_STATE.COMPLETE, Send(h => h.Send_1005()));

        Assert.Equal((1, 1, 0), (First().level, First().starLevel, First().killCount));
        Assert.Equal(1, Global.currentHero.starLevel);
        Assert.Equal(0, Global.playerData.jewel);
    }

    [Fact]
    public void ItemLevelUpTakesTheItemLevelTheServerAnswers()
    {
        Launch();

        // Two upgrades of item 5 raise ZhaDan_Level to 2 and leave FangYuZhao_Level at 0.
        Assert.Equal(HTTP_STATE.COMPLETE, Send(h => h.Send_1006(5)));
        Assert.Equal(HTTP_STATE.COMPLETE, Send(h => h.Send_1006(5)));

        Assert.Equal(2, Global.ZhaDan_Level);
        Assert.Equal(0, Global.FangYuZhao_Level);
    }

    [Fact]
    public void ExitMapTakesTheJewelsAndKillsTheServerAdded()
    {
        Launch();
        Global.stoneCount = 30;
        Global.killCount = 4;

        // Sending twice with 30 stones and 4 kills gives 60 jewels and 8 kills, so each answer
        // adds to the stored totals.
        Assert.Equal(HTTP_STATE.COMPLETE, Send(h => h.Send_1004()));
        Assert.Equal(HTTP_STATE.COMPLETE, Send(h => h.Send_1004()));

        Assert.Equal(60, Global.playerData.jewel);
        Assert.Equal((1, 0, 8), (First().level, First().starLevel, First().killCount));
        Assert.Equal(8, Global.currentHero.killCount);
    }

    [Fact]
    public void MaxMapLevelTakesTheLevelAsSentAndTheRosterWithItsLocks()
    {
        Launch();
        // Clearing the list means the roster checked below can only come from the answer.
        Global.playerData.herosList.Clear();
        Global.currentMapLevel = 3;

        Assert.Equal(HTTP_STATE.COMPLETE, Send(h => h.Send_1007()));

        Assert.Equal(3, Global.maxMapLevel);
        Assert.Equal(Enumerable.Range(110101, 8), Global.playerData.herosList.Select(h => h.id));
        Assert.Equal(new[] { 110101 }, Global.playerData.herosList.Where(h => !h.isLocked).Select(h => h.id));

        // Sending 1 after 3 leaves maxMapLevel at 1, so the value is taken as sent, not as a
        // maximum.
        Global.currentMapLevel = 1;
        Send(h => h.Send_1007());
        Assert.Equal(1, Global.maxMapLevel);
    }

    [Fact]
    public void AServerThatDoesNotAnswerOrAnswersNoJsonOrNoNumbersLeavesEveryRequestInError()
    {
        // Nothing listens on this port, so login fails, and no heroes or id file appear.
        Global.SERVERIP = "127.0.0.1:" + FreePort();
        Launch();

        Assert.Empty(Global.playerData.herosList);
        Assert.False(File.Exists(Path.Combine(DataDir, "PlayerID.txt")));

        // An id and one hero give the requests something to send.
        Global.playerData.playerID = "1";
        Global.playerData.herosList.Add(new Hero());
        var hero = new { HeroId = "x" };
        // noNumbers echoes the request's TagType with ResponseCode "0", but every number field is
        // "x".
        using (HttpListener page = PageServer(body => "<html>Service busy</html>"))
        using (HttpListener noNumbers = PageServer(body => LitJson.JsonMapper.ToJson(new
        {
            TagType = (string)LitJson.JsonMapper.ToObject(body)["TagType"], ResponseCode = "0", Jewel = "x", LevelUpItemId = "x",
            MaxMapLevel = "x", HerosList = new[] { hero }, KillCountHero = hero, LevelUpHero = hero, StarUpHero = hero
        })))
        {
            // Uri.Authority gives host:port, the same form as SERVERIP. The three servers are no
            // listener, the HTML page and noNumbers.
            foreach (string server in new[] { Global.SERVERIP, new Uri(page.Prefixes.Single()).Authority, new Uri(noNumbers.Prefixes.Single()).Authority })
            {
                Global.SERVERIP = server;
                Assert.Equal(HTTP_STATE.ERROR, Send(h => h.Send_1003()));
                Assert.Equal(HTTP_STATE.ERROR, Send(h => h.Send_1004()));
                Assert.Equal(HTTP_STATE.ERROR, Send(h => h.Send_1005()));
                Assert.Equal(HTTP_STATE.ERROR, Send(h => h.Send_1006(1)));
                Assert.Equal(HTTP_STATE.ERROR, Send(h => h.Send_1007()));
                Assert.Equal(HTTP_STATE.ERROR, Send(h => h.Send_1001()));
            }
        }
    }
}
