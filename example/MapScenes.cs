using System;
using System.Collections.Generic;
using UnityEngine;
using static Example.Build;

namespace Example
{
    /// <summary>
    /// The battle maps Map01 to Map21, built by one function from per-map values: the drop pools
    /// (before the camera, whose GameScene reads them on Start), the camera with the battle scripts,
    /// the readouts and the on-screen controls under it, and the background.
    /// </summary>
    public static class MapScenes
    {
        /// <summary>The map whose first spawns are scripted rounds ("round,monster id,speed").</summary>
        const int ScriptedMap = 5;

        public static void Register()
        {
            BattlePrefabs.Register();
            for (int number = 1; number <= 21; number++)
            {
                int map = number;
                Engine.RegisterScene(Name(map), () => Build(map));
            }
        }

        static string Name(int number)
        {
            return "Map" + number.ToString("00");
        }

        /// <summary>One map; later maps send more chains, longer ones and more kinds of monster.</summary>
        static void Build(int number)
        {
            GameObject heroDrops = Make("HeroDropManager");
            DropManager heroes = Add<DropManager>(heroDrops);
            heroes.itemlist.Add(Drop(heroDrops, "nothing", ItemType.nothing, null, 10));
            foreach (int id in BattlePrefabs.Heroes)
            {
                heroes.itemlist.Add(Drop(heroDrops, id.ToString(), ItemType.Player, BattlePrefabs.Load(id.ToString()), 10));
            }
            GameObject itemDrops = Make("ItemDropManager");
            DropManager items = Add<DropManager>(itemDrops);
            foreach ((ItemType type, string name) in BattlePrefabs.Items)
            {
                items.itemlist.Add(Drop(itemDrops, type.ToString(), type, BattlePrefabs.Load(name), type == ItemType.gold ? 30 : 10));
            }

            GameObject cam = Camera();
            GameObject sceneUI = Make("backSceneUI", cam, 0, 0, 1);
            GameObject team = Make("duiwushangxian", sceneUI, -3, 2.8f);
            Prefabs.Number("NumberThree1", team);
            Prefabs.Number("NumberThree2", team, 0.6f);
            Prefabs.Number("NumberOne", Make("shadishu", sceneUI, -1, 2.8f));
            Prefabs.Number("NumberTwo", Make("zhuanshishu", sceneUI, 1, 2.8f));
            Sprite("7_1_0", Make("youxijindu", sceneUI, 3, 2.8f), 0, 0, 0, 1);
            Add<SceneUI>(sceneUI);

            // The UI starts before BattleMap, so the banner it shows is closed on the map.
            GameObject ui = Make("UI", cam, 0, 0, 1);
            Add<BackUI>(ui);
            GameObject playStop = Make("PlayStop", ui, 3.5f, 2.2f);
            Add<PlayStop>(playStop, p =>
            {
                p.stop = Sprite("stop", playStop, 0, 0, 0, 0.4f);
                p.play = Sprite("play", playStop, 0, 0, 0, 0.4f);
            });
            GameObject control = Make("PlayerControl", ui, -3, -2);
            Add<PlayerControl>(control, c => c.Joystick = Sprite("Joystick", control, 0, 0, 0, 1).AddComponent<bl_Joystick>());
            GameObject battleUI = Make("BattleMapUI", ui);
            Add<BattleMapUI>(battleUI, b => b.JumpMapDialog = Add<JumpMapDialog>(Sprite("JumpMapDialog", battleUI, 0, 0, -1, 3)));

            Add<GameScene>(cam);
            Add<MapMonsterInfo>(cam, m =>
            {
                m.monsterMax = 3 + number / 4;
                m.monsterListMax = Math.Min(3, 1 + number / 7);
                for (int i = 0; i < Math.Min(BattlePrefabs.Monsters.Length, 1 + (number - 1) / 7); i++)
                {
                    m.monster.Add(BattlePrefabs.Load(BattlePrefabs.Monsters[i].ToString()));
                }
                if (number == ScriptedMap)
                {
                    m.createMonster = new List<string> { "1,210103,0", "2,210101,1", "3,210102,1" };
                }
                m.nextMapName = Name(number % 21 + 1);
            });
            Add<BattleMap>(cam);

            Add<Back>(Sprite("Back", null, 0, 0, 50, 7.5f), b =>
            {
                b.width = 1280;
                b.height = 720;
            });
        }

        /// <summary>One entry of a drop pool, on a child named after it.</summary>
        static DropItem Drop(GameObject manager, string name, ItemType type, GameObject item, int weight)
        {
            return Add<DropItem>(Make(name, manager), d =>
            {
                d.type = type;
                d.item = item;
                d.dropWeights = weight;
            });
        }
    }
}
