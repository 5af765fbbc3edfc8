/*
 * Registers the menu scenes and the carousel's hero models; each scene is built when its
 * registered builder runs. startMap hangs nearly everything under one UI object: a SelectCount
 * script on its own child receives most texts, sprites and panels, while the buttons get the
 * SelectCount object itself as sc plus the panels they open or close. Panels that start closed sit
 * at z 20, and the dialogs sit at z -8. WaitMap builds one picture and one intro per map, plus
 * material lists for its two scrolling scripts.
 */
using System.Collections.Generic;
using UnityEngine;
using static Example.Build;

namespace Example
{
    /// <summary>
    /// The scenes startMap (the hero book, the level and star panels, the shop, the ad offers and
    /// the hero carousel) and WaitMap (the next map's intro and its loader), and the hero models
    /// the carousel loads.
    /// </summary>
    public static class MenuScenes
    {
        /// <summary>
        /// Same ids and order as BattlePrefabs.Heroes; the order fixes the carousel slot positions
        /// and every PerHero array's indices.
        /// </summary>
        static readonly int[] HeroIds = { 110101, 110102, 110103, 110104, 110105, 110106, 110107, 110108 };

        public static void Register()
        {
            foreach (int id in HeroIds)
            {
                // Two model resources per hero, e.g. 110101_C and 110101_BW, both built by Model;
                // the names are copied into locals inside the loop so each factory keeps its own.
                string colour = id + "_C";
                string grey = id + "_BW";
                Engine.RegisterResource(colour, () => Engine.BuildPrefab(colour, Model));
                Engine.RegisterResource(grey, () => Engine.BuildPrefab(grey, Model));
            }
            Engine.RegisterScene("startMap", BuildStartMap);
            Engine.RegisterScene("WaitMap", BuildWaitMap);
        }

        /// <summary>A hero model of the carousel: a blank sprite the carousel scales.</summary>
        static void Model(GameObject go)
        {
            go.AddComponent<SpriteRenderer>().sprite = new Sprite(0.2f, 0.2f);
        }

        static void BuildStartMap()
        {
            Camera();
            GameObject ui = Make("UI");
            Add<BackUI>(ui);
            // sc is the GameObject, not the SelectCount component; the buttons below receive this
            // object, while s is used only to fill fields.
            GameObject sc = Make("SelectCount", ui);
            SelectCount s = Add<SelectCount>(sc);
            s.TextJewel = Text("TextJewel", ui, 2.5f, 2.8f, -1);
            s.TextCoin = Text("TextCoin", ui, 4, 2.8f, -1);

            GameObject book = Make("Book", ui, -2.5f, 0.5f, -1);
            s.Book = book;
            s.TextName = Text("TextName", book, 0, 2, -1);
            s.TextLevel = Text("TextLevel", book, 0, 1.6f, -1);
            s.TextFireScore = Text("TextFireScore", book, 0, 1.2f, -1);
            s.TextProfit = Text("TextProfit", book, 0, 0.8f, -1);
            s.TextProperty = Text("TextProperty", book, 0, 0.4f, -1);
            // Star1 to Star5 at x 1, 1.3, 1.6, 1.9 and 2.2, y 2, at local z -0.5 under the book.
            s.star = Row("Star", book, 5, 1, 2, -0.5f);
            // Eight sprites stacked at one spot, Tips_110101 to Tips_110108, in HeroIds order.
            s.Tips = PerHero("Tips_", book, 1, 1.2f, 0.5f);
            // Coloured and black portraits share the same position.
            s.TouXiang = PerHero("TouXiang_", book, -1, 1.5f, 0.5f);
            s.TouXiang_Black = PerHero("TouXiangBlack_", book, -1, 1.5f, 0.5f);
            // Four hero slots at x -1.5, -0.5, 0.5 and 1.5.
            s.selectHero_1 = PerHero("SelectHero1_", book, -1.5f, -0.5f, -0.5f);
            s.selectHero_2 = PerHero("SelectHero2_", book, -0.5f, -0.5f, -0.5f);
            s.selectHero_3 = PerHero("SelectHero3_", book, 0.5f, -0.5f, -0.5f);
            s.selectHero_4 = PerHero("SelectHero4_", book, 1.5f, -0.5f, -0.5f);
            // The three select buttons at x -0.5, 0.5 and 1.5 line up with slots 2 to 4 and sit
            // 1.5 further forward in z; slot 1 gets no button.
            s.Button_SelectHero_1 = SelectButton(1, book, -0.5f, sc);
            s.Button_SelectHero_2 = SelectButton(2, book, 0.5f, sc);
            s.Button_SelectHero_3 = SelectButton(3, book, 1.5f, sc);

            // The two panels differ only in name, the opener's x on the book (-1.5 and -0.5) and
            // the UpType passed.
            GameObject levelUp = UpPanel("LevelUp", "StartScene_OpenLevelUp", "StartScene_LevelUp_Retuen", UpType.等级, ui, book, -1.5f);
            s.LevelUp = levelUp;
            // Current and next values at x -1 and 1, with their texts just below at y 0.
            s.Text_LevelUp_Level1 = Prefabs.Number("Text_LevelUp_Level1", levelUp, -1, 0.5f, -1);
            s.Text_LevelUp_Level2 = Prefabs.Number("Text_LevelUp_Level2", levelUp, 1, 0.5f, -1);
            s.Text_LevelUp_Pro1 = Text("Text_LevelUp_Pro1", levelUp, -1, 0, -1);
            s.Text_LevelUp_Pro2 = Text("Text_LevelUp_Pro2", levelUp, 1, 0, -1);
            GameObject levelButton = Sprite("StartScene_Button_LevelUp", levelUp, 0, -1.5f, -1, 0.6f);
            Add<StartScene_Button_LevelUp>(levelButton, b =>
            {
                // Down makes StartScene_Button_LevelUp_Down under the button.
                b.LevelUp_Down = Down(levelButton);
                b.sc = sc;
            });

            GameObject starLevelUp = UpPanel("StarLevelUp", "StartScene_OpenStarLevelUp", "StartScene_StarLevelUp_Retuen", UpType.星级, ui, book, -0.5f);
            s.StarLevelUp = starLevelUp;
            s.StarUpTiao = Row("StarUpTiao", starLevelUp, 5, -1, 1, -0.5f);
            // Star15_1 to Star15_15 from x -1.5 in steps of 0.2, so the last is at 1.3.
            s.Star15 = Row("Star15_", starLevelUp, 15, -1.5f, 0.6f, -2.5f, 0.2f);
            s.Text_StarUP = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                // Five lines from y 0.2 down in steps of 0.3, the fifth at -1.0.
                s.Text_StarUP[i] = Text("Text_StarUP" + (i + 1), starLevelUp, -1, 0.2f - i * 0.3f, -1);
            }
            GameObject starButton = Sprite("StartScene_Button_StarUp", starLevelUp, 0, -1.5f, -1, 0.6f);
            Add<StartScene_Button_StarUp>(starButton, b =>
            {
                b.StarUp_Down = Down(starButton);
                b.sc = sc;
            });

            GameObject market = Make("Market", ui, 0, 0, 20);
            s.Market = market;
            // itemStars keeps each item's star row, so the item button and SelectCount's MaketStar
            // fields refer to the same arrays.
            GameObject[][] itemStars = new GameObject[7][];
            for (int id = 1; id <= 7; id++)
            {
                // Items 1 to 7 sit at x = -3.2 + id * 0.8, from -2.4 to 2.4.
                GameObject item = Sprite("StartScene_Maket_ItemUp" + id, market, -3.2f + id * 0.8f, 0, -1, 0.6f);
                // Each item's five stars start 0.3 left of it in steps of 0.15 and end 0.3 to its
                // right.
                itemStars[id - 1] = Row("Item" + id + "Star", item, 5, -0.3f, -0.5f, 1, 0.15f);
                // Add runs the fill before returning, so the shared for variable id is read during
                // this pass and each button gets its own ItemId and star row.
                Add<StartScene_Maket_ItemUp>(item, b =>
                {
                    b.Button_Down = Down(item);
                    b.ItemId = id;
                    b.star = itemStars[id - 1];
                    b.sc = sc;
                });
            }
            // Index 0 is item 1.
            s.MaketStar_1 = itemStars[0];
            s.MaketStar_2 = itemStars[1];
            s.MaketStar_3 = itemStars[2];
            s.MaketStar_4 = itemStars[3];
            s.MaketStar_5 = itemStars[4];
            s.MaketStar_6 = itemStars[5];
            s.MaketStar_7 = itemStars[6];
            GameObject marketReturn = Sprite("StartScene_MaketReturn", market, 3, 2, -1, 0.6f);
            Add<StartScene_MaketReturn>(marketReturn, b =>
            {
                b.Button_Down = Down(marketReturn);
                b.Maket = market;
                b.Book = book;
            });
            // The market opener sits on the UI, not the book, and also gets both upgrade panels;
            // its SelectCount field is named sl.
            GameObject openMarket = Sprite("StartScene_OpenMaket", ui, -5, 2.8f, -2, 0.6f);
            Add<StartScene_OpenMaket>(openMarket, b =>
            {
                b.Button_Down = Down(openMarket);
                b.Maket = market;
                b.Book = book;
                b.sl = sc;
                b.StarLevelUp = starLevelUp;
                b.LevelUp = levelUp;
            });

            GameObject enter = Sprite("StartScene_EnterWaitScene", ui, 5, -2.8f, -2, 0.6f);
            Add<StartScene_EnterWaitScene>(enter, b => b.Back_Start_Down = Down(enter));
            // The reward button is an empty holder; its up and down images are the two sprites, up
            // at local z -1 and down at -0.5.
            GameObject reward = Make("JiangLiJinBi", ui, 5.5f, 2.8f, -2);
            Add<JiangLiJinBi>(reward, b =>
            {
                b.Button_Up = Sprite("JiangLiJinBi_Up", reward, 0, 0, -1, 0.6f);
                b.Button_Down = Down(reward);
            });
            // Dialogs at z -8 are nearer the camera at z -10 than anything else built here.
            GameObject dialogs = Make("StartMapDialog", ui, 0, 0, -8);
            GameObject money = Sprite("MoneyDialog", dialogs, 0, 0, 0, 3);
            Add<MoneyDialog>(money);
            GameObject skill = Sprite("SkillDialog", dialogs, 0, 0, 0, 3);
            Add<SkillDialog>(skill);
            Add<StartMapDialog>(dialogs, d =>
            {
                d.moneyDialog = money;
                d.skillDialog = skill;
            });

            GameObject startMap = Make("StartMap", ui, 0, -1.8f, -2);
            Add<StartMap>(startMap);
            GameObject heros = Make("SelectHeros", startMap, 0, 0, -1);
            // The holder and each slot get the tags SelectHeros and selectHero.
            heros.tag = "SelectHeros";
            Add<SelectHeros>(heros);
            for (int i = 0; i < HeroIds.Length; i++)
            {
                int id = HeroIds[i];
                // Slots run along x 1.7 apart, 110101 at 0 and 110108 at 11.9, each named by its
                // id.
                GameObject slot = Sprite(id.ToString(), heros, 1.7f * i, 0, 0, 1);
                slot.tag = "selectHero";
                Add<StarMap_SelectHero>(slot, h =>
                {
                    h.selectCount = sc;
                    h.HeroId = id;
                    // Both overlays sit at local z 0.5, further from the camera than the slot.
                    h.heroBlack = Sprite(id + "_Black", slot, 0, 0, 0.5f, 1);
                    h.currentSelectHero = Sprite(id + "_Selected", slot, 0, 0, 0.5f, 1);
                });
            }
            // Arrows at x -1.2 and 1.2 around the StartMap origin; only the right one also gets
            // startMap.
            Add<SelectHerosLeft>(Sprite("SelectHerosLeft", startMap, -1.2f, 0, -1), b =>
            {
                b.selectheros = heros;
                b.selectCount = sc;
            });
            Add<SelectHerosRight>(Sprite("SelectHerosRight", startMap, 1.2f, 0, -1), b =>
            {
                b.selectheros = heros;
                b.selectCount = sc;
                b.startMap = startMap;
            });
        }

        /// <summary>
        /// A level or star panel, hidden at z 20, with its cost text (shown while open), the book's
        /// button that opens it and its own return button.
        /// </summary>
        static GameObject UpPanel(string name, string open, string back, UpType type, GameObject ui, GameObject book, float x)
        {
            // The panel starts at z 20 and its cost text inactive; opener and returner share the
            // cost object, the opener as a TextMesh and the returner as a GameObject to set
            // active.
            GameObject panel = Make(name, ui, 0, 0, 20);
            GameObject cost = Text(name + "_Cost", panel, 0, 1.5f, -1);
            cost.SetActive(false);
            GameObject opener = Sprite(open, book, x, -1.5f, -1, 0.6f);
            // Both panels use StartScene_OpenLevelUp; type is the only field that differs.
            Add<StartScene_OpenLevelUp>(opener, b =>
            {
                b.Button_down = Down(opener);
                b.LevelUp = panel;
                b.levelup = cost.GetComponent<TextMesh>();
                b.type = type;
            });
            GameObject returner = Sprite(back, panel, 2, 2, -1, 0.6f);
            Add<StartScene_LevelUp_Retuen>(returner, b =>
            {
                b.Return_Down = Down(returner);
                b.LevelUpBack = panel;
                b.SetActiveGameObject = cost;
            });
            return panel;
        }

        /// <summary>One of the three buttons on the next heroes of the book's row.</summary>
        static GameObject SelectButton(int n, GameObject book, float x, GameObject sc)
        {
            GameObject button = Sprite("StartScene_Button_SelectHero" + n, book, x, -0.5f, -2, 0.8f);
            Add<StartScene_Button_SelectHero>(button, b => b.sc = sc);
            return button;
        }

        /// <summary>A button's pressed image, behind it until pressed: the button's name + _Down.</summary>
        static GameObject Down(GameObject button)
        {
            // The pressed image is always 0.6 wide whatever the button's size, and is named e.g.
            // StartScene_OpenMaket_Down.
            return Sprite(button.name + "_Down", button, 0, 0, -0.5f, 0.6f);
        }

        /// <summary>count blank sprites, name1 to nameN, in a row from x at depth z.</summary>
        static GameObject[] Row(string name, GameObject parent, int count, float x, float y, float z, float step = 0.3f)
        {
            GameObject[] row = new GameObject[count];
            for (int i = 0; i < count; i++)
            {
                // Names start at 1: Row("Star", ..., 5, ...) yields Star1 to Star5, all 0.2
                // sprites.
                row[i] = Sprite(name + (i + 1), parent, x + i * step, y, z, 0.2f);
            }
            return row;
        }

        /// <summary>One blank sprite per hero at the same place, named prefix + hero id.</summary>
        static GameObject[] PerHero(string prefix, GameObject parent, float x, float y, float z)
        {
            GameObject[] row = new GameObject[HeroIds.Length];
            for (int i = 0; i < row.Length; i++)
            {
                // Entry i belongs to HeroIds[i].
                row[i] = Sprite(prefix + HeroIds[i], parent, x, y, z, 0.8f);
            }
            return row;
        }

        static void BuildWaitMap()
        {
            Camera();
            GameObject ui = Make("UI");
            Add<BackUI>(ui);
            GameObject oldmaps = Make("OldMap", ui, 0, 0.5f, 0);
            GameObject intros = Make("JieShao", ui, 0, -1.5f, 0);
            // Index i holds map i + 1: oldmap[0] is Map01 and jieShao[20] is JieShao_Map21.
            GameObject[] oldmap = new GameObject[21];
            GameObject[] jieShao = new GameObject[21];
            for (int i = 0; i < oldmap.Length; i++)
            {
                string map = "Map" + (i + 1).ToString("00");
                // Map pictures sit at local z 20, intros at 2.
                oldmap[i] = Sprite(map, oldmaps, 0, 0, 20, 3);
                jieShao[i] = Sprite("JieShao_" + map, intros, 0, 0, 2, 2);
            }
            GameObject back = Sprite("ChangeWaitMapBack", null, 0, 0, 1, 4);
            // Materials is called separately for each script, so ChangeWaitMapBack and
            // ScrollingByOffset each get their own 21 materials rather than shared ones.
            Add<ChangeWaitMapBack>(back, c => c.materialList = Materials());
            GameObject scrolling = Make("ScrollingByOffset", null, 0, 0, 0.5f);
            scrolling.AddComponent<MeshRenderer>();
            Add<ScrollingByOffset>(scrolling, c =>
            {
                c._Speed = 0.1f;
                c.oldmap = oldmap;
                c.JieShao = jieShao;
                c.materialList = Materials();
            });
            Add<WaitScene_LoadScene>(Make("WaitScene_LoadScene"));
        }

        /// <summary>One blank material per map, named after it.</summary>
        static List<Material> Materials()
        {
            List<Material> list = new List<Material>();
            for (int i = 1; i <= 21; i++)
            {
                // Names run Map01 to Map21, so index 0 is Map01, matching the oldmap and jieShao
                // arrays.
                list.Add(new Material("Map" + i.ToString("00")));
            }
            return list;
        }
    }
}
