// Stand-in for the game's server at Global.SERVERIP: answers the six Server.Proxy/*.aspx requests of
// HttpManager's web mode on 127.0.0.1, with the Common responses, from the request and the players it
// keeps in memory. It knows no rules of the game (no prices, caps or unlocks) and saves nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Common;
using LitJson;

namespace GameServer
{
    /// <summary>One player as the server keeps it.</summary>
    public class Player
    {
        public string Id;
        public int Coin;
        public int Jewel;
        public List<SaveData_Hero> Heroes = new List<SaveData_Hero>();
        /// <summary>Item levels by LevelUpItemId ("1"-"7"); a missing item is level 0.</summary>
        public Dictionary<string, int> ItemLevels = new Dictionary<string, int>();
        public string MaxMapLevel = "0";
    }

    /// <summary>Answers on 127.0.0.1:port, one request at a time on its own thread, one line printed each.</summary>
    public class Server
    {
        readonly HttpListener listener = new HttpListener();
        readonly Dictionary<string, Player> players = new Dictionary<string, Player>();
        Thread thread;

        public Server(int port)
        {
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        public void Stop()
        {
            listener.Close();
            thread.Join();
        }

        void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException)
                {
                    // Stop closed the listener.
                    return;
                }
                string path = context.Request.Url.AbsolutePath;
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                string answer = Answer(path, body);
                context.Response.StatusCode = answer == null ? 404 : 200;
                Console.WriteLine(context.Request.HttpMethod + " " + path + " " + body + " -> " + context.Response.StatusCode);
                byte[] bytes = Encoding.UTF8.GetBytes(answer ?? "");
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        /// <summary>The JSON answer to a request at that path, or null for a path it does not serve.</summary>
        public string Answer(string path, string body)
        {
            switch (path)
            {
                case "/Server.Proxy/HeroData.aspx":
                    return JsonMapper.ToJson(HeroData(JsonMapper.ToObject<HerosDataRequest>(body)));
                case "/Server.Proxy/ExitMap.aspx":
                    return JsonMapper.ToJson(ExitMap(JsonMapper.ToObject<ExitMapRequest>(body)));
                case "/Server.Proxy/HeroLevelUp.aspx":
                    return JsonMapper.ToJson(HeroLevelUp(JsonMapper.ToObject<HeroLevelUpRequest>(body)));
                case "/Server.Proxy/HeroStarUp.aspx":
                    return JsonMapper.ToJson(HeroStarUp(JsonMapper.ToObject<HeroStarUpRequest>(body)));
                case "/Server.Proxy/ItemLevelUp.aspx":
                    return JsonMapper.ToJson(ItemLevelUp(JsonMapper.ToObject<ItemLevelUpRequest>(body)));
                case "/Server.Proxy/MaxMapLevel.aspx":
                    return JsonMapper.ToJson(MaxMapLevel(JsonMapper.ToObject<MaxMapLevelRequest>(body)));
            }
            return null;
        }

        /// <summary>The player kept under that id, or a new one: heroes 110101-110108, only the first unlocked.</summary>
        Player Find(string id)
        {
            if (!players.ContainsKey(id))
            {
                Player player = new Player { Id = id };
                for (int i = 110101; i < 110109; i++)
                {
                    SaveData_Hero hero = new SaveData_Hero();
                    hero.HeroId = i.ToString();
                    hero.Level = "1";
                    hero.StarLevel = "0";
                    hero.KillCount = "0";
                    hero.IsLocked = (i != 110101).ToString();
                    player.Heroes.Add(hero);
                }
                players[id] = player;
            }
            return players[id];
        }

        static SaveData_Hero Hero(Player player, string heroId)
        {
            return player.Heroes.Find(h => h.HeroId == heroId);
        }

        static string Add(string value, int amount)
        {
            return (int.Parse(value) + amount).ToString();
        }

        /// <summary>1001: the player of that id, a new player with a new id for "-1".</summary>
        HeroDataResponse HeroData(HerosDataRequest request)
        {
            Player player = Find(request.Id == "-1" ? Guid.NewGuid().ToString() : request.Id);
            HeroDataResponse response = new HeroDataResponse();
            response.TagType = request.TagType;
            response.ResponseCode = "0";
            response.PlayerId = player.Id;
            response.Coin = player.Coin.ToString();
            response.Jewel = player.Jewel.ToString();
            response.HerosList = player.Heroes;
            response.FangYuZhao_Level = player.ItemLevels.GetValueOrDefault("1").ToString();
            response.GongJiJiaSu_Level = player.ItemLevels.GetValueOrDefault("2").ToString();
            response.BingDong_Level = player.ItemLevels.GetValueOrDefault("3").ToString();
            response.XuePing_Level = player.ItemLevels.GetValueOrDefault("4").ToString();
            response.ZhaDan_Level = player.ItemLevels.GetValueOrDefault("5").ToString();
            response.CiTie_Level = player.ItemLevels.GetValueOrDefault("6").ToString();
            response.BaoXiang_Level = player.ItemLevels.GetValueOrDefault("7").ToString();
            response.MapMaxLevel = player.MaxMapLevel;
            return response;
        }

        /// <summary>1004: adds the run's jewels to the player and its kills to the hero.</summary>
        ExitMapResponse ExitMap(ExitMapRequest request)
        {
            Player player = Find(request.Id);
            SaveData_Hero hero = Hero(player, request.HeroId);
            player.Jewel += int.Parse(request.AddJewel);
            hero.KillCount = Add(hero.KillCount, int.Parse(request.AddKillCount));
            return new ExitMapResponse
            {
                TagType = request.TagType,
                ResponseCode = "0",
                Jewel = player.Jewel.ToString(),
                KillCountHero = hero,
            };
        }

        /// <summary>1003: the hero one level up.</summary>
        HeroLevelUpResponse HeroLevelUp(HeroLevelUpRequest request)
        {
            SaveData_Hero hero = Hero(Find(request.PlayerId), request.HeroId);
            hero.Level = Add(hero.Level, 1);
            return new HeroLevelUpResponse
            {
                TagType = request.TagType,
                ResponseCode = "0",
                LevelUpHero = hero,
            };
        }

        /// <summary>1005: the hero one star up.</summary>
        HeroStarUpResponse HeroStarUp(HeroStarUpRequest request)
        {
            SaveData_Hero hero = Hero(Find(request.PlayerId), request.HeroId);
            hero.StarLevel = Add(hero.StarLevel, 1);
            return new HeroStarUpResponse
            {
                TagType = request.TagType,
                ResponseCode = "0",
                StarUpHero = hero,
            };
        }

        /// <summary>1006: the item one level up.</summary>
        ItemLevelUpResponse ItemLevelUp(ItemLevelUpRequest request)
        {
            Player player = Find(request.PlayerId);
            player.ItemLevels[request.LevelUpItemId] = player.ItemLevels.GetValueOrDefault(request.LevelUpItemId) + 1;
            return new ItemLevelUpResponse
            {
                TagType = request.TagType,
                ResponseCode = "0",
                LevelUpItemId = request.LevelUpItemId,
                ItemLevel = player.ItemLevels[request.LevelUpItemId].ToString(),
            };
        }

        /// <summary>1007: keeps the map level as sent and answers it with the roster.</summary>
        MaxMapLevelResponse MaxMapLevel(MaxMapLevelRequest request)
        {
            Player player = Find(request.PlayerId);
            player.MaxMapLevel = request.MaxMapLevel;
            return new MaxMapLevelResponse
            {
                TagType = request.TagType,
                ResponseCode = "0",
                MaxMapLevel = player.MaxMapLevel,
                HerosList = player.Heroes,
            };
        }
    }

    /// <summary>`dotnet run --project stubs/GameServer -- PORT`: serves until Ctrl+C or SIGTERM.</summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port;
            if (args.Length != 1 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: PORT");
                return 2;
            }
            ManualResetEvent stop = new ManualResetEvent(false);
            Action<PosixSignalContext> onSignal = context =>
            {
                context.Cancel = true;
                stop.Set();
            };
            using (PosixSignalRegistration.Create(PosixSignal.SIGINT, onSignal))
            using (PosixSignalRegistration.Create(PosixSignal.SIGTERM, onSignal))
            {
                Server server = new Server(port);
                server.Start();
                Console.WriteLine("game server stand-in on 127.0.0.1:" + port);
                stop.WaitOne();
                server.Stop();
                Console.WriteLine("stopped");
            }
            return 0;
        }
    }
}
