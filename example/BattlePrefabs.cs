/*
 * Registers a lazy factory for every battle prefab under a fixed name. Each call to Asset hands
 * Engine.RegisterResource a closure that builds the object with Engine.BuildPrefab only when that
 * factory runs. Heroes and monsters go through Unit, which stacks a blank sprite, a Node with the
 * stats, an AttackDirection subclass with the range and then the attack mode. Remote and Near hook
 * in the shared bullet and weapon prefabs by name through Load. Gold reuses the red gem's prefab,
 * so the item loop skips it.
 */
using System;
using UnityEngine;
using static Example.Build;

namespace Example
{
    /// <summary>
    /// The battle's prefabs, each registered under the name the scripts load: heroes 110101-110108
    /// and the monsters (by id), their bullet, weapon and bomb effect, the health bar, the status
    /// effects, the game-over panel, the three gems and one pickup per item type.
    /// </summary>
    public static class BattlePrefabs
    {
        /// <summary>
        /// Same ids in the same order as MenuScenes.HeroIds; MapScenes adds one hero drop per
        /// entry, and Register builds each id's prefab below.
        /// </summary>
        public static readonly int[] Heroes = { 110101, 110102, 110103, 110104, 110105, 110106, 110107, 110108 };
        /// <summary>
        /// MapScenes loads only the first 1 + (map - 1) / 7 of these, capped at the array length:
        /// maps 1-7 get 210101, maps 8-14 add 210102, and maps 15-21 use all three.
        /// </summary>
        public static readonly int[] Monsters = { 210101, 210102, 210103 };
        /// <summary>
        /// The first entry is also gold's pickup name in Items, so registering the gems also
        /// registers gold's prefab.
        /// </summary>
        public static readonly string[] Gems = { "系统场内道具-宝石-红", "系统场内道具-宝石-绿", "系统场内道具-宝石-蓝" };

        /// <summary>The pickup prefab of each item type; gold is a gem.</summary>
        public static readonly (ItemType type, string name)[] Items =
        {
            (ItemType.gold, "系统场内道具-宝石-红"), (ItemType.AttackSpeed, "AttackSpeedItem"), (ItemType.BoomItem, "BoomItem"),
            (ItemType.Freeze, "FreezeItem"), (ItemType.Hp, "HpItem"), (ItemType.hudun, "ShieldItem"),
            (ItemType.jinbi, "CrystalItem"), (ItemType.chitie, "MagnetItem"), (ItemType.baoxiang, "ChestItem"),
        };

        /// <summary>
        /// Builders here call Load on other names such as bullet, weapon and bombEffect, which
        /// resolve when a unit's factory runs, so every one of these names must be registered
        /// before any unit prefab is built.
        /// </summary>
        public static void Register()
        {
            Asset("bullet", go =>
            {
                Blank(go, 0.1f);
                Add<Bullet>(go, b => b.bulletSpeed = 6);
            });
            // The weapon is a 0.2 sprite named blade, offset to y 0.3 and z -0.1, with an Animator
            // on it; Near gives this prefab to every melee unit.
            Asset("weapon", go => Add<Animator>(Sprite("blade", go, 0, 0.2f, -0.1f, 0.3f)));
            Asset("bombEffect", go => Blank(go, 0.6f));

            // Arguments run id, hp, attack power, defence, attack distance: hero 110101 gets hp
            // 100, attack 10, defence 2 and range 2.5, and fires bullets with no splash.
            Unit<AllDirection>(110101, 100, 10, 2, 2.5f, go => Remote(go, SputteringTypeEx.None));
            Unit<UpDirection>(110102, 100, 10, 2, 3, go =>
            {
                Remote(go, SputteringTypeEx.Average);
                // Load runs inside this unit's build, so bombEffect is fetched each time the unit
                // is built, not at registration.
                Add<Bomb>(go, b => b.obj = Load("bombEffect"));
            });
            Unit<Left_Right>(110103, 120, 15, 3, 1, go => Near(go));
            Unit<Up_Left_Right>(110104, 100, 10, 2, 2.5f, go =>
            {
                Remote(go, SputteringTypeEx.sputtering);
                Add<Deceleration>(go);
            });
            Unit<AllDirection>(110105, 120, 15, 3, 1, go =>
            {
                Near(go);
                Add<Bomb>(go, b => b.obj = Load("bombEffect"));
            });
            Unit<UpDirection>(110106, 100, 12, 2, 3, go => Remote(go, SputteringTypeEx.None));
            Unit<Left_Right>(110107, 100, 10, 2, 2.5f, go => Remote(go, SputteringTypeEx.Average));
            Unit<Up_Left_Right>(110108, 120, 15, 3, 1, go =>
            {
                Near(go);
                Add<Deceleration>(go);
            });

            // Map levels 0-5 halve these (GameInterface.SetMonsterNodeForMapLevel).
            Unit<AllDirection>(210101, 40, 12, 0, 2, go => Remote(go, SputteringTypeEx.None));
            Unit<UpDirection>(210102, 40, 12, 0, 2.5f, go =>
            {
                Remote(go, SputteringTypeEx.None);
                Add<Deceleration>(go);
            });
            Unit<Left_Right>(210103, 80, 12, 2, 2, go => Remote(go, SputteringTypeEx.None));

            Asset("xuetiao", go =>
            {
                Add<HpShow>(go);
                // HpBar goes on the top sprite, which sits 0.1 lower in z than bottom at the same
                // place; HpShow sits on the root.
                Add<HpBar>(Sprite("top", go, 0, 0, -0.1f, 0.3f));
                Sprite("bottom", go, 0, 0, 0, 0.3f);
            });
            foreach (string effect in new[] { "yinyingPFB", "怪物风_缠绕", "系统单位死亡", "系统加防状态PFB", "系统冰冻状态PFB" })
            {
                // These status and death effects are plain 0.4 sprites with no script; foreach
                // declares a fresh variable each pass, so each closure keeps its own name.
                Asset(effect, go => Blank(go, 0.4f));
            }
            foreach (string gem in Gems)
            {
                Asset(gem, go =>
                {
                    Blank(go, 0.3f);
                    Add<Stone>(go);
                });
            }
            foreach ((ItemType type, string name) in Items)
            {
                // Gold's name is the red gem, already registered above with a Stone component;
                // skipping it keeps that build as the name's only factory.
                if (type != ItemType.gold)
                {
                    Asset(name, go => Blank(go, 0.3f));
                }
            }
            Asset("gameOverPFB", GameOver);
            // This texture is registered as a Texture factory rather than through Asset, so it is
            // not a GameObject prefab.
            Engine.RegisterResource("caoping", () => new Texture { name = "caoping" });
        }

        public static GameObject Load(string name)
        {
            // Unity's Resources.Load result cast to GameObject; a name it cannot load comes back
            // null through the cast.
            return (GameObject)Resources.Load(name);
        }

        static void Asset(string name, Action<GameObject> build)
        {
            // The name is used twice: as the lookup key and as the built prefab's name.
            Engine.RegisterResource(name, () => Engine.BuildPrefab(name, build));
        }

        static void Blank(GameObject go, float size)
        {
            go.AddComponent<SpriteRenderer>().sprite = new Sprite(size, size);
        }

        /// <summary>
        /// A hero or monster: a sprite, its Node's hp, attack power and defence, the attack distance
        /// of its direction; mode adds how it attacks.
        /// </summary>
        static void Unit<T>(int id, int hp, int attackPower, int defense, float distance, Action<GameObject> mode) where T : AttackDirection
        {
            // The prefab name is the decimal id, so MapScenes loads unit 110101 as "110101".
            Asset(id.ToString(), go =>
            {
                Blank(go, 0.3f);
                Add<Node>(go, n =>
                {
                    n.hp = hp;
                    n.attackPower = attackPower;
                    n.defense = defense;
                });
                // The mode runs last, so its components are added after Node and T on the same
                // object.
                Add<T>(go, d => d.attackDistance = distance);
                mode(go);
            });
        }

        static void Remote(GameObject go, SputteringTypeEx splash)
        {
            Add<RemoteAttack>(go, r =>
            {
                r.bullet = Load("bullet");
                r.sputteringType = splash;
                // Every remote unit gets a splash distance of 1, including those with
                // SputteringTypeEx.None.
                r.sputteringDistance = 1;
            });
        }

        static void Near(GameObject go)
        {
            Add<NearAttack>(go, n => n.weapon = Load("weapon"));
        }

        /// <summary>The defeat panel: this run's and the best kills and stones, and four buttons.</summary>
        static void GameOver(GameObject go)
        {
            // The panel is a 4 by 4 blank sprite; this run's readouts sit at x -1 and the best at
            // x 0.8, with kills at y 1 above stones at y 0.5.
            Blank(go, 4);
            Add<GameOver_Load>(go, g =>
            {
                g.KillCount = Prefabs.Number("KillCount", go, -1, 1, -1);
                g.StoneCount = Prefabs.Number("StoneCount", go, -1, 0.5f, -1);
                g.MaxKillCount = Prefabs.Number("MaxKillCount", go, 0.8f, 1, -1);
                g.MaxStoneCount = Prefabs.Number("MaxStoneCount", go, 0.8f, 0.5f, -1);
            });
            // Buttons are spaced 0.8 apart at x -1.2, -0.4, 0.4 and 1.2; each finds its pressed
            // image by the child name Button creates, so renaming Button_Down there makes these
            // Find calls return null and the .gameObject access throw.
            GameObject restart = Button("restart", go, -1.2f);
            Add<GameOver_Button_Restart>(restart, b => b.Button_Down = restart.transform.Find("Button_Down").gameObject);
            GameObject exit = Button("exit", go, -0.4f);
            Add<GameOver_ExitMap>(exit, b => b.Button_Down = exit.transform.Find("Button_Down").gameObject);
            GameObject market = Button("market", go, 0.4f);
            // Exit and market share GameOver_ExitMap; only the market button sets OpenMarket.
            Add<GameOver_ExitMap>(market, b =>
            {
                b.Button_Down = market.transform.Find("Button_Down").gameObject;
                b.OpenMarket = true;
            });
            GameObject revive = Button("revive", go, 1.2f);
            Add<FuhuoButton>(revive, b =>
            {
                b.Button_Down = revive.transform.Find("Button_Down").gameObject;
                // Revive is the only button that also takes its Button_Up image.
                b.Button_Up = revive.transform.Find("Button_Up").gameObject;
            });
        }

        static GameObject Button(string name, GameObject parent, float x)
        {
            // Each button is a 0.7 sprite at y -1, z -1 under the panel, with Button_Down at local
            // z -0.5 and Button_Up at -1, both the same size.
            GameObject button = Sprite(name, parent, x, -1, -1, 0.7f);
            Sprite("Button_Down", button, 0, 0, -0.5f, 0.7f);
            Sprite("Button_Up", button, 0, 0, -1, 0.7f);
            return button;
        }
    }
}
