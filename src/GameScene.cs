/*
 * Runs one battle map: setup, kill counting, the end-of-map countdown, the boundary checks and the
 * save at the end. Start finds the two DropManagers, hands this object's MapMonsterInfo to the
 * MonsterFactory, builds the map, and builds the player from Global's carried hero list before it
 * seeds the scene UI. Each kill calls DeadMonster, which moves a progress bar until no monsters
 * are left. The last kill then spawns reward gems and starts a five-second countdown that Update
 * runs down before GameOver or a jump-map dialog. Update also keeps the player inside a square of
 * half-width 3.75. GameOver records the surviving heroes, turns stones into jewels, saves and
 * loads WaitMap.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GameScene : MonoBehaviour
{
    public Map map = new Map();

    public DropManager heroDropManager;
    public DropManager itemDropManager;

    private GameObject self = null;

    private MonsterFactory monsterFactory = new MonsterFactory();
    /// <summary>
    /// monsterMax counts the monsters still alive. monsterMaxJin keeps the starting total so
    /// DeadMonster can work out the fraction killed.
    /// </summary>
    private int monsterMax;
    private int monsterMaxJin;
    private MapMonsterInfo mapMonsterInfo = new MapMonsterInfo();

    private int killMonster = 0;

    /// <summary>
    /// Non-zero only while the end-of-map countdown runs. DelayOver sets it to 5 and Update
    /// subtracts frame time from it.
    /// </summary>
    private float delayOverTime=0;//过关时延时 移除时间
    /// <summary>
    /// Set once the game-over panel has been created, so Update stops checking for an empty player.
    /// </summary>
    private bool isOver = false;

    float timetemp=0;

	void Start ()
    {
        // Cleared so any value left over from the previous map is dropped. GameStart may raise it
        // to 1 if a shield was bought.
        Global.freeMove = 0;
        heroDropManager = GameObject.Find("HeroDropManager").GetComponent<DropManager>();
        itemDropManager = GameObject.Find("ItemDropManager").GetComponent<DropManager>();

        // Replaces the instance made by the field initializer with the component on this object.
        // The factory and GameOver both read from it.
        mapMonsterInfo = gameObject.GetComponent<MapMonsterInfo>();
        monsterFactory.SetMapMonsterInfo(mapMonsterInfo);

        map.InitMap();
        // The player must exist before the UI setup below reads GameInterface.player.nodes.Count.
        CreatePlayer();

        monsterMax = mapMonsterInfo.monsterMax;
        monsterMaxJin = monsterMax;
        GameInterface.GetSceneUI().SetCoinCount(Global.stoneCount);
        GameInterface.GetSceneUI().SetHumanCount(0f);
        GameInterface.GetSceneUI().SetZuDui(GameInterface.player.nodes.Count);
        GameInterface.GetSceneUI().SetKillCount(Global.killCount);

        GameStart();
    }

    public void CreatePlayer() {
		// Creates the head at the origin and attaches one hero for each entry in Global's carried
		// list. Each id is also passed to DelDropItem on the hero drop manager, the same call
		// CreateItem makes when a hero pickup spawns.
		GameObject head = GameInterface.CreateSelf(new Vector3(0, 0, -0.6f));
		List<Hero> heros = Global.ReadcurrentHeros();

		for(int i=0;i<heros.Count;i++) {
			GameInterface.AddHero(head, heros[i].id,"player");
			heroDropManager.DelDropItem(heros[i].id);
		}  
		isOver = false;
    }

    private void GameStart()
    {
        // A bought shield parents its effect to the lead node and sets freeMove to 1. Update
        // spends that free move on the first boundary hit and removes the effect then.
        if (Global.buyFangYuZhao)
        {
            GameObject shieldEffect = UnityEngine.Object.Instantiate(Resources.Load("系统加防状态PFB")) as GameObject;
            shieldEffect.transform.parent = GameInterface.player.nodes[0].gameObject.transform;
            shieldEffect.transform.position = GameInterface.player.nodes[0].gameObject.transform.position;
            Global.freeMove = 1;
        }

        // The magnet flag is cleared at the start of every map.
        Global.magnet = false;
    }

    public void PassReward(bool isRunTo = true)
    {
        // Spawns a square grid of gems, spaced 0.5 apart, each using one of three prefabs at
        // random. With BaoXiang_Level 0, rewardNum is 5: i runs from -5 to 4 and j from 5 down to
        // -4, which makes 10 × 10 = 100 gems covering x from -2.5 to 2 and y from -2 to 2.5. Level
        // 1 makes a 12 × 12 grid.
        int rewardNum = 5 + Global.BaoXiang_Level;
        for (int i = -rewardNum; i < rewardNum; i++) {
            for (int j = rewardNum; j > -rewardNum; j--) {
                int gemColor = GameInterface.rand.Next(3);
                GameObject gemPrefab = null;
                switch (gemColor) {
                    case 0:
                        gemPrefab = Resources.Load("系统场内道具-宝石-红") as GameObject;
                        break;
                    case 1:
                        gemPrefab = Resources.Load("系统场内道具-宝石-绿") as GameObject;
                        break;
                    case 2:
                        gemPrefab = Resources.Load("系统场内道具-宝石-蓝") as GameObject;
                        break;
                }
                // gemColor can only be 0 to 2, so gemPrefab is always set before it is instantiated here.
                GameObject gem = GameObject.Instantiate(gemPrefab);
                // Each gem gets a trigger collider and a dynamic body with no gravity, so it can
                // report trigger contacts without falling.
                gem.tag = "stone";
                gem.transform.position = new Vector3(i * 0.5f, j * 0.5f);
                BoxCollider2D boxCollider = gem.AddComponent<BoxCollider2D>();
                boxCollider.isTrigger = true;
                Rigidbody2D body = gem.AddComponent<Rigidbody2D>();
                body.isKinematic = false;
                body.gravityScale = 0;
                // With isRunTo set, each gem gets a RunTo whose target is the player object.
                if (isRunTo)
                {
                    RunTo runTo = gem.AddComponent<RunTo>();
                    runTo.target = GameInterface.player.gameObject;
                }
            }
        }
    }

    public void DeadMonster()
    {
        // Called once per kill. For example, with 20 monsters, after 5 kills monsterMax is 15 and
        // the bar shows 1 - 15/20 = 0.25. The kill that brings the count to 0 fills the bar, sets
        // freeMove to 100 so that boundary hits during the countdown are absorbed, spawns the
        // reward gems and starts the countdown.
        monsterMax--;
        if (monsterMax == 0)
        {
            GameInterface.GetSceneUI().SetHumanCount(1f);
            Global.freeMove = 100;
            PassReward(true);
            DelayOver();
        }
        else {
            // The float cast is needed; integer division would give 0 for every count below the
            // total.
            GameInterface.GetSceneUI().SetHumanCount(1f - (float)monsterMax / monsterMaxJin);
        }
    }

    public void DelayOver()
    {
        delayOverTime = 5f;
    }

    public void CreateMonster() {
        
    }

    void Update()
    {
        timetemp += Time.deltaTime;

        // The factory receives the frame time every frame, including during the countdown.
        monsterFactory.Update(Time.deltaTime);
        
        if (delayOverTime != 0)
        {
            // The first frame after DelayOver sees exactly 5 and shows a full bar. After that the
            // bar follows the time left, so 2.5 seconds left shows 0.5.
            if (delayOverTime == 5f) {
                GameInterface.GetSceneUI().SetHumanCount(1f);
            }
            else {
                GameInterface.GetSceneUI().SetHumanCount(delayOverTime / 5f);
            }
            
            delayOverTime -= Time.deltaTime;
            // When the time runs out, the bar is emptied and the timer is zeroed. If IsShowAd for
            // the double-reward type returns false, the map ends at once. Otherwise play is
            // stopped and the jump-map dialog is shown instead of calling GameOver.
            if (delayOverTime <= 0)
            {
                GameInterface.GetSceneUI().SetHumanCount(0f);
                delayOverTime = 0;
                if (!ExampleScript.instance.IsShowAd(MyAdType.结算双倍奖励))
                {
                    GameOver();
                }
                else {
                    PlayStop.instance.Stop();
                    BattleMapUI.instance.ShowJumpMapDialog();
                }
            }
        }
        if (GameInterface.player != null)
        {
            // The play area is the square where |x| < 3.75 and |y| < 3.75. At the edge, if free
            // moves are left, one is spent and any shield effect on the lead node is destroyed.
            // The player is then placed just inside, on the axis it crossed further, and turned
            // along the edge.
            if (Mathf.Abs(GameInterface.player.gameObject.transform.position.y) >= 3.75f ||
                Mathf.Abs(GameInterface.player.gameObject.transform.position.x) >= 3.75f)
            {
                if (Global.freeMove>0)
                {
                    Global.freeMove--;
                    if (GameInterface.player.nodes[0].gameObject.transform.Find("系统加防状态PFB(Clone)")!=null)
                    {
                        Destroy(GameInterface.player.nodes[0].gameObject.transform.Find("系统加防状态PFB(Clone)").gameObject);
                    }
                    // For example, at (3.8, 1.2) x is larger, so the player moves to (3.74, 1.2)
                    // and turns Down because it is above the centre. The two-argument Vector3 also
                    // sets z to 0.
                    if (Mathf.Abs(GameInterface.player.gameObject.transform.position.x) > Mathf.Abs(GameInterface.player.gameObject.transform.position.y))
                    {
                        if (GameInterface.player.gameObject.transform.position.x >= 0)
                        {
                            GameInterface.player.gameObject.transform.position = new Vector3(3.74f, GameInterface.player.gameObject.transform.position.y);
                        }
                        else
                        {
                            GameInterface.player.gameObject.transform.position = new Vector3(-3.74f, GameInterface.player.gameObject.transform.position.y);
                        }
                        if (GameInterface.player.gameObject.transform.position.y > 0)
                        {
                            GameInterface.player.Down();
                        }
                        else
                        {
                            GameInterface.player.Up();
                        }
                    }
                    else if (Mathf.Abs(GameInterface.player.gameObject.transform.position.x) < Mathf.Abs(GameInterface.player.gameObject.transform.position.y))
                    {
                        // At the top or bottom edge, the player turns Left when right of the
                        // centre and Right otherwise.
                        if (GameInterface.player.gameObject.transform.position.y >= 0)
                        {
                            GameInterface.player.gameObject.transform.position = new Vector3(GameInterface.player.gameObject.transform.position.x, 3.74f);
                        }
                        else
                        {
                            GameInterface.player.gameObject.transform.position = new Vector3(GameInterface.player.gameObject.transform.position.x, -3.74f);
                        }
                        if (GameInterface.player.gameObject.transform.position.x > 0)
                        {
                            GameInterface.player.Left();
                        }
                        else
                        {
                            GameInterface.player.Right();
                        }
                    }
                }
                else
                {
                    // With no free moves, every frame spent outside the square deletes the first
                    // node.
                    GameInterface.player.DelNode(GameInterface.player.nodes[0]);
                }
                
            }
        }

        // Once the panel exists, nothing below this point runs again.
        if (isOver)
        {
            return;
        }

        // A null or empty node list ends the game. The game-over prefab is put under the main
        // camera, 4 units further along z than the camera.
        if (GameInterface.player.nodes == null||GameInterface.player.nodes.Count==0)
        {
            isOver = true;
            GameObject gameOverPanel = UnityEngine.Object.Instantiate(Resources.Load("gameOverPFB")) as GameObject;
            if (gameOverPanel!=null)
            {
                gameOverPanel.transform.parent = Camera.main.transform;
                gameOverPanel.transform.position = Camera.main.transform.position;
                gameOverPanel.transform.position = new Vector3(gameOverPanel.transform.position.x, gameOverPanel.transform.position.y, Camera.main.transform.position.z + 4);
            }
        }
    }

    public void Settlement()
    {
        // Turns this map's stones into jewels, with a bonus percentage from GetProfit for the
        // hero's level. For example, 250 stones with bili 20 give a bonus of (int)(2.5 × 20) = 50,
        // so jewel grows by 300. The stone count is then zeroed and the save file is rewritten.
        int bili =  ExampleScript.instance.GetProfit(Global.currentHero.level);
        int bonus = (int)(Global.stoneCount / 100f * bili);
        Global.playerData.jewel += Global.stoneCount +bonus;
        Global.stoneCount = 0;
        //save
        Global.Save_GameData();
    }

	public void GameOver() {
		//保存数据
		List<Hero> survivors = new List<Hero> ();
		for (int i = 0; i < GameInterface.player.nodes.Count; i++) {
			Hero hero = new Hero();
			// The node name is cut at the first '(' so that the "(Clone)" suffix added by
			// Instantiate is dropped. The prefix is parsed as an int and mapped to a base hero id;
			// int.Parse throws if the prefix is not a number.
			hero.id = GameInterface.GetHeroBaseID(int.Parse(GameInterface.player.nodes[i].name.Split('(')[0]));
			survivors.Add(hero);
		}
        // oldScene is copied before nextScene is replaced, so the completion report below names
        // the map just played.
        Global.oldScene = Global.nextScene;
        Global.nextScene = mapMonsterInfo.nextMapName;
        
        Settlement();
		
		// The survivors become the list that CreatePlayer reads on the next map.
		Global.SaveHeros (survivors);
        Application.LoadLevel("WaitMap");
        TalkingDataHelper.CompletedMap(Global.oldScene);
        Debug.Log("GameOver");
	}

    public void CreateItem(Vector3 pos) {
        // The hero drop manager is asked first, with team size / 8; 4 nodes give 0.5. The item
        // drop manager is the fallback when there is no drop or the drop has no item. Nothing
        // spawns if both fail.
        DropItem dropItem = heroDropManager.GetItem(GameInterface.player.nodes.Count / 8f);
        if (dropItem == null)
        {
            dropItem = itemDropManager.GetItem();
        }
        else if(dropItem.item== null)
        {
            dropItem = itemDropManager.GetItem();
        }
        if (dropItem == null || dropItem.item == null)
        {
            return;
        }
        GameObject pickup = null;
        if (dropItem.type == ItemType.Player)
        {
            // A hero drop's item name is a numeric id. That id goes to DelDropItem, and the prefab
            // loaded from Resources is the one named by GetHeroID for it.
            heroDropManager.DelDropItem(int.Parse(dropItem.item.name));
            GameObject heroPrefab = Resources.Load(GameInterface.GetHeroID(int.Parse(dropItem.item.name)).ToString()) as GameObject;
            pickup = GameObject.Instantiate(heroPrefab);
        }
        else {
            pickup = GameObject.Instantiate(dropItem.item);
        }      
        // The drop type picks the behaviour component. Hero pickups also get isInitPos false on
        // their Node.
        switch (dropItem.type)
        {
            case ItemType.AttackSpeed:
                pickup.AddComponent<PlusAttackSpeed>();
                break;
            case ItemType.BoomItem:
                pickup.AddComponent<Boom>();
                break;
            case ItemType.Freeze:
                pickup.AddComponent<MinusSpeed>();
                break;    
            case ItemType.Player:
                pickup.AddComponent<HeroItem>();
                pickup.GetComponent<Node>().isInitPos = false;
                break;      
            case ItemType.Hp:
                pickup.AddComponent<PlusHp>();
                break;  
            case ItemType.hudun:
                pickup.AddComponent<Protection>();
                break;
            case ItemType.jinbi:
                pickup.AddComponent<GoldCoin>();
                break; 
            case ItemType.chitie:
                pickup.AddComponent<Magnet>();
                break; 
            case ItemType.baoxiang:
                pickup.AddComponent<TreasureBox>();
                break; 
        }

        // Every pickup gets DelItem, a trigger collider and a dynamic body with no gravity. It
        // keeps the drop item's name, which HeroItem parses back into a hero id.
        pickup.AddComponent<DelItem>();
        BoxCollider2D boxCollider = pickup.AddComponent<BoxCollider2D>();
        boxCollider.isTrigger = true;
        Rigidbody2D body = pickup.AddComponent<Rigidbody2D>();
        body.isKinematic = false;
        body.gravityScale = 0;
        pickup.name = dropItem.item.name;
        pickup.transform.position = pos;
    }


}
