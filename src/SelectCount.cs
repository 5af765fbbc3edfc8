/*
 * Refreshes the start-scene hero panel from Global state: name, level, kill count, profit
 * percentage, star bonuses, portraits, the three next-hero buttons, the player's jewel and coin
 * counts and, on request, the market item star rows. Visibility is set by z depth: each group is
 * reset to one depth, then the entries that apply are moved to another, so every refresh
 * overwrites what the last one left. FlashUI_StartScene_SelectHero is the entry point, run from
 * Start and by StarMap_SelectHero after it changes Global.selectHeroId; it derives selectCount
 * from that id and calls GetProfit, GetProperty, ShowStarUPTips and UpdateMarketUI.
 */
using UnityEngine;

public class SelectCount : MonoBehaviour {
    /// <summary>
    /// Zero-based index of the selected hero, derived from the last digit of Global.selectHeroId;
    /// the left/right arrows and StarMap_SelectHero write full hero ids here instead.
    /// </summary>
    public int selectCount;
    /// <summary>
    /// TextMesh targets written on each refresh; TextName is filled by ShowStarUPTips and keeps its
    /// old text when the hero index falls outside 0 to 7.
    /// </summary>
    public GameObject TextName;
    public GameObject TextLevel;
    public GameObject TextFireScore;
    public GameObject TextProfit;
    public GameObject TextProperty;
    public GameObject TextJewel;
    public GameObject TextCoin;
    /// <summary>
    /// Star row for the selected hero: all entries are reset to z -0.5 and the first starLevel
    /// entries are moved to z -1.5, so the array needs at least as many entries as the hero's star
    /// level.
    /// </summary>
    public GameObject[] star;
    /// <summary>
    /// Market star rows for item ids 1 to 7 in UpdateMarketUI; each row is reset to z 1 and its
    /// first itemLevel entries are moved to z -1, so a row needs up to five entries.
    /// </summary>
    public GameObject[] MaketStar_1;
    public GameObject[] MaketStar_2;
    public GameObject[] MaketStar_3;
    public GameObject[] MaketStar_4;
    public GameObject[] MaketStar_5;
    public GameObject[] MaketStar_6;
    public GameObject[] MaketStar_7;

    //1-8英雄头像
    public GameObject[] selectHero_1;
    /// <summary>
    /// selectHero_1 marks the selected hero and selectHero_2 to selectHero_4 mark the next three in
    /// wrapping order; the wrap is computed against selectHero_1.Length for all four, so the other
    /// three arrays must be at least that long.
    /// </summary>
    public GameObject[] selectHero_2;
    public GameObject[] selectHero_3;
    public GameObject[] selectHero_4;
    /// <summary>
    /// Coloured and black portrait sets indexed by hero index; all are reset to z 0.5 and only the
    /// selected one is moved to z -0.5, taken from the black set when Global.IsLockedHero() is
    /// true.
    /// </summary>
    public GameObject[] TouXiang;
    public GameObject[] TouXiang_Black;

    /// <summary>
    /// Their StartScene_Button_SelectHero.selectHeroId is rewritten on every refresh to the ids of
    /// the three heroes after the selected one.
    /// </summary>
    public GameObject Button_SelectHero_1;
    public GameObject Button_SelectHero_2;
    public GameObject Button_SelectHero_3;

    //升级
    public GameObject Text_LevelUp_Level1;
    /// <summary>
    /// Level-up preview: Level1 and Pro1 show the current level and profit, Level2 and Pro2 the
    /// next level and its profit; the level texts go through a Number component's Set instead of
    /// TextMesh.
    /// </summary>
    public GameObject Text_LevelUp_Level2;
    public GameObject Text_LevelUp_Pro1;
    public GameObject Text_LevelUp_Pro2;

    //升星
    public GameObject[] StarUpTiao;
    /// <summary>
    /// Indexed by the triangular count computed in FlashUI_StartScene_SelectHero, so it must hold
    /// at least s * (s + 1) / 2 entries for the highest star level s.
    /// </summary>
    public GameObject[] Star15;
    /// <summary>
    /// Text_StarUP holds the five per-hero bonus texts that ShowStarUPTips fills and colours; Tips
    /// holds one object per hero index 0 to 7, of which only the current one is brought forward.
    /// </summary>
    public GameObject[] Text_StarUP;
    public GameObject[] Tips;

    /// <summary>
    /// When the start scene requests the market, Market is moved to z -6 and Book, StarLevelUp and
    /// LevelUp are moved to z 20.
    /// </summary>
    public GameObject Market;
    public GameObject Book;
    public GameObject StarLevelUp;
    public GameObject LevelUp;

    /// <summary>
    /// Builds the panel once when the component starts; later refreshes come from calls to
    /// FlashUI_StartScene_SelectHero.
    /// </summary>
    void Start () {
        FlashUI_StartScene_SelectHero();
	}

    /// <summary>
    /// Order matters here: selectCount and Global.currentHero are updated first because every later
    /// step reads them, and each z reset runs before the matching per-hero moves so marks left by
    /// the previous hero are cleared.
    /// </summary>
    public void FlashUI_StartScene_SelectHero()
    {
        // Maps the id's last digit to a zero-based index, e.g. 110103 gives 3 - 1 = 2; an id
        // ending in 0 gives -1, which throws when selectHero_1 is indexed. This replaces any full
        // id the arrow scripts or StarMap_SelectHero wrote into selectCount.
        selectCount = Global.selectHeroId % 10 - 1;
        // The result picks between real hero stats and level-1 placeholders below;
        // Global.currentHero is read only on the true path.
        bool isUnlocked = Global.UpdateCurrentHero();
        if (Global.StartScene_IsOpenMarket) //直接打开市场
        {
            Global.isOpenShop = true;
            UpdateMarketUI();
            Market.transform.localPosition = new Vector3(Market.transform.localPosition.x, Market.transform.localPosition.y, -6);
            Book.transform.localPosition = new Vector3(Book.transform.localPosition.x, Book.transform.localPosition.y, 20);
            StarLevelUp.transform.localPosition = new Vector3(StarLevelUp.transform.localPosition.x, StarLevelUp.transform.localPosition.y, 20);
            LevelUp.transform.localPosition = new Vector3(LevelUp.transform.localPosition.x, LevelUp.transform.localPosition.y, 20);
            // The request is one-shot: clearing the flag keeps later refreshes from reordering the
            // panels again.
            Global.StartScene_IsOpenMarket = false;
        }
        //升星条
        for (int i = 0; i < StarUpTiao.Length; i++) {
            StarUpTiao[i].transform.localPosition = new Vector3(StarUpTiao[i].transform.localPosition.x, StarUpTiao[i].transform.localPosition.y, -0.5f);
        }
        // Both star bars are reset to their base depth before the unlocked branch marks the
        // current level, so a hero with fewer stars than the previous one shows no leftover marks.
        for (int i = 0; i < Star15.Length; i++) {
            Star15[i].transform.localPosition = new Vector3(Star15[i].transform.localPosition.x, Star15[i].transform.localPosition.y, -2.5f);
        }
        if (isUnlocked) {
            ShowStarUPTips(selectCount, Global.currentHero.starLevel);
            if (Global.currentHero.starLevel >= 1) {
                for (int i = 0; i < Global.currentHero.starLevel; i++) {
                    // StarUpTiao must hold at least starLevel entries; star level 3 marks indices
                    // 0 to 2.
                    StarUpTiao[i].transform.localPosition = new Vector3(StarUpTiao[i].transform.localPosition.x, StarUpTiao[i].transform.localPosition.y, -1.5f);
                }
                // Triangular count: star level 3 marks (1 + 3) * 3 / 2 = 6 entries of Star15, and
                // level 5 marks 15.
                for (int i = 0; i < (1 + Global.currentHero.starLevel) * Global.currentHero.starLevel / 2; i++) {
                    Star15[i].transform.localPosition = new Vector3(Star15[i].transform.localPosition.x, Star15[i].transform.localPosition.y, -3.5f);
                }
            }
            TextLevel.GetComponent<TextMesh>().text = Global.currentHero.level.ToString();
            TextFireScore.GetComponent<TextMesh>().text = Global.currentHero.killCount.ToString();
            // Profit comes from the level table in GetProfit, e.g. level 25 shows 38 + 5 * 3 =
            // 53%.
            TextProfit.GetComponent<TextMesh>().text = GetProfit(Global.currentHero.level).ToString() + "%";
            // GetProperty returns only the bonus for the current star level, and null when that
            // level is 0.
            TextProperty.GetComponent<TextMesh>().text = GetProperty(selectCount, Global.currentHero.starLevel);

            Text_LevelUp_Level1.GetComponent<Number>().Set(Global.currentHero.level.ToString());
            Text_LevelUp_Pro1.GetComponent<TextMesh>().text = GetProfit(Global.currentHero.level).ToString() + "%";
            Text_LevelUp_Level2.GetComponent<Number>().Set((Global.currentHero.level + 1).ToString());
            // GetProfit returns 0 above level 99, so at the cap the next-level preview repeats
            // level 99's 392% instead of dropping to 0%.
            if (Global.currentHero.level >= 99) {
                Text_LevelUp_Pro2.GetComponent<TextMesh>().text = GetProfit(99).ToString() + "%";    
            }else{
                Text_LevelUp_Pro2.GetComponent<TextMesh>().text = GetProfit(Global.currentHero.level+1).ToString() + "%";
            }
            
        }else{
            // Locked heroes still get their name, tip and bonus list, all coloured white since
            // star level 0 marks none.
            ShowStarUPTips(selectCount, 0);
            TextLevel.GetComponent<TextMesh>().text = "1";
            TextFireScore.GetComponent<TextMesh>().text = "0";
            TextProfit.GetComponent<TextMesh>().text = "0%";
            TextProperty.GetComponent<TextMesh>().text = " ";

            Text_LevelUp_Level1.GetComponent<Number>().Set("1");
            Text_LevelUp_Pro1.GetComponent<TextMesh>().text = "0%";
            Text_LevelUp_Level2.GetComponent<Number>().Set("2");
            // Preview of a fresh hero: level 1 earns 0% and level 2 earns GetProfit(2) = 2%.
            Text_LevelUp_Pro2.GetComponent<TextMesh>().text = GetProfit(2).ToString() + "%";
            
        }
        
        

        // Currency totals are written on both the unlocked and the locked path.
        TextJewel.GetComponent<TextMesh>().text = Global.playerData.jewel.ToString();
        TextCoin.GetComponent<TextMesh>().text = Global.playerData.coin.ToString();
        // The top star row is reset for every hero but marked only when unlocked, so a locked hero
        // shows all stars at the reset depth.
        for (int i = 0; i < star.Length; i++) {
            star[i].transform.localPosition = new Vector3(star[i].transform.localPosition.x, star[i].transform.localPosition.y, -0.5f);
        }
        if (isUnlocked)
        {
            for (int i = 0; i < Global.currentHero.starLevel; i++)
            {
                star[i].transform.localPosition = new Vector3(star[i].transform.localPosition.x, star[i].transform.localPosition.y, -1.5f);
            }
        }

        // All portraits, coloured and black, and every selection marker are reset first so only
        // the current hero's entries end up moved.
        for (int i = 0; i < TouXiang.Length; i++) {
            TouXiang[i].transform.localPosition = new Vector3(TouXiang[i].transform.localPosition.x, TouXiang[i].transform.localPosition.y, 0.5f);
        }
        for (int i = 0; i < TouXiang_Black.Length; i++) {
            TouXiang_Black[i].transform.localPosition = new Vector3(TouXiang_Black[i].transform.localPosition.x, TouXiang_Black[i].transform.localPosition.y, 0.5f);
        }
        for (int i = 0; i < selectHero_1.Length; i++) {
            selectHero_1[i].transform.localPosition = new Vector3(selectHero_1[i].transform.localPosition.x, selectHero_1[i].transform.localPosition.y, -0.5f);
        }
        for (int i = 0; i < selectHero_2.Length; i++) {
            selectHero_2[i].transform.localPosition = new Vector3(selectHero_2[i].transform.localPosition.x, selectHero_2[i].transform.localPosition.y, -0.5f);
        }
        for (int i = 0; i < selectHero_3.Length; i++) {
            selectHero_3[i].transform.localPosition = new Vector3(selectHero_3[i].transform.localPosition.x, selectHero_3[i].transform.localPosition.y, -0.5f);
        }
        for (int i = 0; i < selectHero_4.Length; i++) {
            selectHero_4[i].transform.localPosition = new Vector3(selectHero_4[i].transform.localPosition.x, selectHero_4[i].transform.localPosition.y, -0.5f);
        }

        // heroIndex walks from the selected hero through the next three, wrapping at
        // selectHero_1.Length. With eight heroes and selectCount 6, the three buttons get indices
        // 7, 0 and 1, which become ids 110108, 110101 and 110102.
        int heroIndex = selectCount;
        selectHero_1[heroIndex].transform.localPosition = new Vector3(selectHero_1[heroIndex].transform.localPosition.x, selectHero_1[heroIndex].transform.localPosition.y, -1.5f);
        // The portrait set follows Global.IsLockedHero(), a separate check from the isUnlocked
        // result used above.
        if (!Global.IsLockedHero())
        {
            TouXiang[heroIndex].transform.localPosition = new Vector3(TouXiang[heroIndex].transform.localPosition.x, TouXiang[heroIndex].transform.localPosition.y, -0.5f);
        }else{
            TouXiang_Black[heroIndex].transform.localPosition = new Vector3(TouXiang_Black[heroIndex].transform.localPosition.x, TouXiang_Black[heroIndex].transform.localPosition.y, -0.5f);
        }
        heroIndex++;
        if (heroIndex >= selectHero_1.Length)
        {
            heroIndex = 0;
        }
        selectHero_2[heroIndex].transform.localPosition = new Vector3(selectHero_2[heroIndex].transform.localPosition.x, selectHero_2[heroIndex].transform.localPosition.y, -1.5f);
        StartScene_Button_SelectHero button = Button_SelectHero_1.GetComponent<StartScene_Button_SelectHero>();
        // Button ids are rebuilt as 110101 + index, the inverse of the selectHeroId % 10 - 1
        // mapping at the top of this method.
        button.selectHeroId = 110101 + heroIndex;

        heroIndex++;
        if (heroIndex >= selectHero_1.Length)
        {
            heroIndex = 0;
        }
        selectHero_3[heroIndex].transform.localPosition = new Vector3(selectHero_3[heroIndex].transform.localPosition.x, selectHero_3[heroIndex].transform.localPosition.y, -1.5f);
        button = Button_SelectHero_2.GetComponent<StartScene_Button_SelectHero>();
        button.selectHeroId = 110101 + heroIndex;

        heroIndex++;
        if (heroIndex >= selectHero_1.Length)
        {
            heroIndex = 0;
        }
        selectHero_4[heroIndex].transform.localPosition = new Vector3(selectHero_4[heroIndex].transform.localPosition.x, selectHero_4[heroIndex].transform.localPosition.y, -1.5f);
        button = Button_SelectHero_3.GetComponent<StartScene_Button_SelectHero>();
        button.selectHeroId = 110101 + heroIndex;
        
    }
    /// <summary>
    ///   获取某英雄当前等级收益
    /// </summary>
    public int GetProfit(int Level) {
        // Piecewise-linear table: +2 per level up to 20, +3 up to 40, +4 up to 60, +5 up to 80 and
        // +6 up to 99, each band starting where the last ended. Level 1 gives 0, 20 gives 38, 21
        // gives 41, 40 gives 98, 60 gives 178, 80 gives 278 and 99 gives 392; levels of 0 or below
        // and above 99 give 0.
        int Profit = 0;
        //第一阶段 1-20级  每级递增2枚金币
        if (Level > 0 && Level <= 20) {
            Profit = (Level - 1) * 2;
        } else if (Level > 20 && Level <= 40) {
            Profit = 38 + (Level - 20) * 3;
        } else if (Level > 40 && Level <= 60) {
            Profit = 98 + (Level - 40) * 4;
        } else if (Level > 60 && Level <= 80) {
            Profit = 178 + (Level - 60) * 5;
        } else if (Level > 80 && Level <= 99) {
            Profit = 278 + (Level - 80) * 6;
        } else {
            Profit = 0;
        }
        return Profit;
    }

    /// <summary>
    /// Returns the bonus text for one hero index (0 to 7) at one star level (1 to 5); any other
    /// pair returns null. These texts must stay in step with the lists ShowStarUPTips writes for
    /// the same index.
    /// </summary>
    string GetProperty(int id, int starLevel) {
        string str = null;
        //乌西雅
        if (id == 0) {
            switch (starLevel) {
                case 1:
                    str = "+25%攻击距离";
                    break; 
                case 2:
                    str = "+25%装甲";
                    break;
                case 3:
                    str = "+35%攻击频率";
                    break;
                case 4:
                    str = "+35%装甲";
                    break;
                case 5:
                    str = "+45%攻击伤害";
                    break;
            }
            //玛拉基
        } else if (id == 1) {
            switch (starLevel) {
                case 1:
                    str = "+25%箭矢速度";
                    break;
                case 2:
                    str = "+25%攻击伤害";
                    break;
                case 3:
                    str = "+35%攻击范围";
                    break;
                case 4:
                    str = "+35%装甲";
                    break;
                case 5:
                    str = "+45%移动速度";
                    break;
            }
            //友尼基
        } else if (id == 2) {
            switch (starLevel) {
                case 1:
                    str = "+25%攻击范围";
                    break;
                case 2:
                    str = "+25%攻击频率";
                    break;
                case 3:
                    str = "+35%生命";
                    break;
                case 4:
                    str = "+35%攻击伤害";
                    break;
                case 5:
                    str = "+45%装甲";
                    break;
            }
            //亚撒利雅
        } else if (id == 3) {
            switch (starLevel) { 
                case 1:
                    str = "+25%生命";
                    break;
                case 2:
                    str = "+25%攻击频率";
                    break;
                case 3:
                    str = "+35%攻击范围";
                    break;
                case 4:
                    str = "+35%魔法飞行速度";
                    break;
                case 5:
                    str = "+45%攻击伤害";
                    break;
            }
            //迦玛列
        } else if (id == 4) {
            switch (starLevel) { 
                case 1:
                    str = "+25%攻击频率";
                    break;
                case 2:
                    str = "+25%装甲";
                    break;
                case 3:
                    str = "+35%攻击范围";
                    break;
                case 4:
                    str = "+35%移动速度";
                    break;
                case 5:
                    str = "+45%生命";
                    break;
            }
            //巴沙
        } else if (id == 5) {
            switch (starLevel) { 
                case 1:
                    str = "+25%子弹速度";
                    break;
                case 2:
                    str = "+25%攻击范围";
                    break;
                case 3:
                    str = "+35%攻击频率";
                    break;
                case 4:
                    str = "+35%装甲";
                    break;
                case 5:
                    str = "+45%攻击伤害";
                    break;
            }
            //亚哈斯
        } else if (id == 6) {
            switch (starLevel) { 
                case 1:
                    str = "+25%装甲";
                    break;
                case 2:
                    str = "+25%攻击范围";
                    break;
                case 3:
                    str = "+35%攻击伤害";
                    break;
                case 4:
                    str = "+35%攻击频率";
                    break;
                case 5:
                    str = "+45%移动速度";
                    break;
            }
            //耶利米
        } else if (id == 7) {
            switch (starLevel) { 
                case 1:
                    str = "+25%爆炸范围";
                    break;
                case 2:
                    str = "+25%投掷距离";
                    break;
                case 3:
                    str = "+35%炸弹飞行速度";
                    break;
                case 4:
                    str = "+35%攻击频率";
                    break;
                case 5:
                    str = "+45%攻击伤害";
                    break;
            }
        }
        return str;
    }

    /// <summary>
    /// Writes the hero's name and all five bonus texts for index id, shows only that hero's Tips
    /// entry, and colours the first starLevel bonus texts green and the rest white. An id outside 0
    /// to 7 leaves the name and texts unchanged but still hides every tip.
    /// </summary>
    void ShowStarUPTips(int id, int starLevel) {

        for (int i = 0; i < Text_StarUP.Length; i++) {
            Text_StarUP[i].GetComponent<TextMesh>().color = Color.white;
        }
        // Text_StarUP must hold at least starLevel entries; the branches below write indices 0 to
        // 4, so it needs five.
        for (int i = 0; i < starLevel; i++) {
            Text_StarUP[i].GetComponent<TextMesh>().color = Color.green;
        }

        // Every tip is pushed back to z 0.5 before the matching one is moved to z -1.
        for (int i = 0; i < Tips.Length; i++) {
            Tips[i].transform.localPosition = new Vector3(Tips[i].transform.localPosition.x, Tips[i].transform.localPosition.y, 0.5f);
        }
        if (id == 0) {
            TextName.GetComponent<TextMesh>().text = "乌西雅";
            Tips[0].transform.localPosition = new Vector3(Tips[0].transform.localPosition.x, Tips[0].transform.localPosition.y, -1);
            Text_StarUP[0].GetComponent<TextMesh>().text = "+25%攻击距离";
            Text_StarUP[1].GetComponent<TextMesh>().text = "+25%装甲";
            Text_StarUP[2].GetComponent<TextMesh>().text = "+35%攻击频率";
            Text_StarUP[3].GetComponent<TextMesh>().text = "+35%装甲";
            Text_StarUP[4].GetComponent<TextMesh>().text = "+45%攻击伤害";
        } else if (id == 1){
            TextName.GetComponent<TextMesh>().text = "玛拉基";
            Tips[1].transform.localPosition = new Vector3(Tips[1].transform.localPosition.x, Tips[1].transform.localPosition.y, -1);
            Text_StarUP[0].GetComponent<TextMesh>().text = "+25%箭矢速度";
            Text_StarUP[1].GetComponent<TextMesh>().text = "+25%攻击伤害";
            Text_StarUP[2].GetComponent<TextMesh>().text = "+35%攻击范围";
            Text_StarUP[3].GetComponent<TextMesh>().text = "+35%装甲";
            Text_StarUP[4].GetComponent<TextMesh>().text = "+45%移动速度";
        }else if (id == 2){
            TextName.GetComponent<TextMesh>().text = "友尼基";
            Tips[2].transform.localPosition = new Vector3(Tips[2].transform.localPosition.x, Tips[2].transform.localPosition.y, -1);
            Text_StarUP[0].GetComponent<TextMesh>().text = "+25%攻击范围";
            Text_StarUP[1].GetComponent<TextMesh>().text = "+25%攻击频率";
            Text_StarUP[2].GetComponent<TextMesh>().text = "+35%生命";
            Text_StarUP[3].GetComponent<TextMesh>().text = "+35%攻击伤害";
            Text_StarUP[4].GetComponent<TextMesh>().text = "+45%装甲";
        }else if (id == 3){
            TextName.GetComponent<TextMesh>().text = "亚撒利雅";
            Tips[3].transform.localPosition = new Vector3(Tips[3].transform.localPosition.x, Tips[3].transform.localPosition.y, -1);
            Text_StarUP[0].GetComponent<TextMesh>().text = "+25%生命";
            Text_StarUP[1].GetComponent<TextMesh>().text = "+25%攻击频率";
            Text_StarUP[2].GetComponent<TextMesh>().text = "+35%攻击范围";
            Text_StarUP[3].GetComponent<TextMesh>().text = "+35%魔法飞行速度";
            Text_StarUP[4].GetComponent<TextMesh>().text = "+45%攻击伤害";
        }else if (id == 4){
            TextName.GetComponent<TextMesh>().text = "迦玛列";
            Tips[4].transform.localPosition = new Vector3(Tips[4].transform.localPosition.x, Tips[4].transform.localPosition.y, -1);
            Text_StarUP[0].GetComponent<TextMesh>().text = "+25%攻击频率";
            Text_StarUP[1].GetComponent<TextMesh>().text = "+25%装甲";
            Text_StarUP[2].GetComponent<TextMesh>().text = "+35%攻击范围";
            Text_StarUP[3].GetComponent<TextMesh>().text = "+35%移动速度";
            Text_StarUP[4].GetComponent<TextMesh>().text = "+45%生命";
        }else if (id == 5){
            TextName.GetComponent<TextMesh>().text = "巴沙";
            Tips[5].transform.localPosition = new Vector3(Tips[5].transform.localPosition.x, Tips[5].transform.localPosition.y, -1);
            Text_StarUP[0].GetComponent<TextMesh>().text = "+25%子弹速度";
            Text_StarUP[1].GetComponent<TextMesh>().text = "+25%攻击范围";
            Text_StarUP[2].GetComponent<TextMesh>().text = "+35%攻击频率";
            Text_StarUP[3].GetComponent<TextMesh>().text = "+35%装甲";
            Text_StarUP[4].GetComponent<TextMesh>().text = "+45%攻击伤害";
        }else if (id == 6){
            TextName.GetComponent<TextMesh>().text = "亚哈斯";
            Tips[6].transform.localPosition = new Vector3(Tips[6].transform.localPosition.x, Tips[6].transform.localPosition.y, -1);
            Text_StarUP[0].GetComponent<TextMesh>().text = "+25%装甲";
            Text_StarUP[1].GetComponent<TextMesh>().text = "+25%攻击范围";
            Text_StarUP[2].GetComponent<TextMesh>().text = "+35%攻击伤害";
            Text_StarUP[3].GetComponent<TextMesh>().text = "+35%攻击频率";
            Text_StarUP[4].GetComponent<TextMesh>().text = "+45%移动速度";
        }else if (id == 7){
            TextName.GetComponent<TextMesh>().text = "耶利米";
            Tips[7].transform.localPosition = new Vector3(Tips[7].transform.localPosition.x, Tips[7].transform.localPosition.y, -1);
            Text_StarUP[0].GetComponent<TextMesh>().text = "+25%爆炸范围";
            Text_StarUP[1].GetComponent<TextMesh>().text = "+25%投掷距离";
            Text_StarUP[2].GetComponent<TextMesh>().text = "+35%炸弹飞行速度";
            Text_StarUP[3].GetComponent<TextMesh>().text = "+35%攻击频率";
            Text_StarUP[4].GetComponent<TextMesh>().text = "+45%攻击伤害";
        }
    }

    public void FlashUI()
    {
    }

    public void UpdatePropertyUI()
    {
    }
    /// <summary>
    /// For item ids 1 to 7, resets the matching star row to z 1 and moves its first itemLevel
    /// entries to z -1, taking the level from Global.GetItemIdToLevel. A level outside the checked
    /// range leaves the row fully reset.
    /// </summary>
    public void UpdateMarketUI()
    {
        for (int i = 0; i < MaketStar_1.Length; i++) {
            MaketStar_1[i].transform.localPosition = new Vector3(MaketStar_1[i].transform.localPosition.x, MaketStar_1[i].transform.localPosition.y, 1);
        }
        int itemLevel = Global.GetItemIdToLevel(1);
        if (itemLevel >= 1 && itemLevel <= 5) {
            for (int i = 0; i < itemLevel; i++) {
                MaketStar_1[i].transform.localPosition = new Vector3(MaketStar_1[i].transform.localPosition.x, MaketStar_1[i].transform.localPosition.y, -1);
            }
        }

        for (int i = 0; i < MaketStar_2.Length; i++) {
            MaketStar_2[i].transform.localPosition = new Vector3(MaketStar_2[i].transform.localPosition.x, MaketStar_2[i].transform.localPosition.y, 1);
        }
        itemLevel = Global.GetItemIdToLevel(2);
        if (itemLevel >= 1 && itemLevel <= 5) {
            for (int i = 0; i < itemLevel; i++) {
                MaketStar_2[i].transform.localPosition = new Vector3(MaketStar_2[i].transform.localPosition.x, MaketStar_2[i].transform.localPosition.y, -1);
            }
        }


        for (int i = 0; i < MaketStar_3.Length; i++) {
            MaketStar_3[i].transform.localPosition = new Vector3(MaketStar_3[i].transform.localPosition.x, MaketStar_3[i].transform.localPosition.y, 1);
        }
        itemLevel = Global.GetItemIdToLevel(3);
        if (itemLevel >= 1 && itemLevel <= 5) {
            for (int i = 0; i < itemLevel; i++) {
                MaketStar_3[i].transform.localPosition = new Vector3(MaketStar_3[i].transform.localPosition.x, MaketStar_3[i].transform.localPosition.y, -1);
            }
        }


        for (int i = 0; i < MaketStar_4.Length; i++) {
            MaketStar_4[i].transform.localPosition = new Vector3(MaketStar_4[i].transform.localPosition.x, MaketStar_4[i].transform.localPosition.y, 1);
        }
        itemLevel = Global.GetItemIdToLevel(4);
        if (itemLevel >= 1 && itemLevel <= 5) {
            for (int i = 0; i < itemLevel; i++) {
                MaketStar_4[i].transform.localPosition = new Vector3(MaketStar_4[i].transform.localPosition.x, MaketStar_4[i].transform.localPosition.y, -1);
            }
        }

        for (int i = 0; i < MaketStar_5.Length; i++) {
            MaketStar_5[i].transform.localPosition = new Vector3(MaketStar_5[i].transform.localPosition.x, MaketStar_5[i].transform.localPosition.y, 1);
        }
        itemLevel = Global.GetItemIdToLevel(5);
        // Items 5 to 7 accept 0 as the lower bound where items 1 to 4 accept 1; a level of 0 runs
        // the loop zero times, so both behave the same.
        if (itemLevel >= 0 && itemLevel <= 5) {
            for (int i = 0; i < itemLevel; i++) {
                MaketStar_5[i].transform.localPosition = new Vector3(MaketStar_5[i].transform.localPosition.x, MaketStar_5[i].transform.localPosition.y, -1);
            }
        }


        for (int i = 0; i < MaketStar_6.Length; i++) {
            MaketStar_6[i].transform.localPosition = new Vector3(MaketStar_6[i].transform.localPosition.x, MaketStar_6[i].transform.localPosition.y, 1);
        }
        itemLevel = Global.GetItemIdToLevel(6);
        if (itemLevel >= 0 && itemLevel <= 5) {
            for (int i = 0; i < itemLevel; i++) {
                MaketStar_6[i].transform.localPosition = new Vector3(MaketStar_6[i].transform.localPosition.x, MaketStar_6[i].transform.localPosition.y, -1);
            }
        }


        for (int i = 0; i < MaketStar_7.Length; i++) {
            MaketStar_7[i].transform.localPosition = new Vector3(MaketStar_7[i].transform.localPosition.x, MaketStar_7[i].transform.localPosition.y, 1);
        }
        itemLevel = Global.GetItemIdToLevel(7);
        if (itemLevel >= 0 && itemLevel <= 5) {
            for (int i = 0; i < itemLevel; i++) {
                MaketStar_7[i].transform.localPosition = new Vector3(MaketStar_7[i].transform.localPosition.x, MaketStar_7[i].transform.localPosition.y, -1);
            }
        }
    }


}
