using UnityEngine;

/// <summary>
/// Selects the panel a StartScene_OpenLevelUp button serves: 星级 drives isLevelUpStar and the
/// star-cost label, 等级 drives isLevelUp and the level-cost label.
/// </summary>
public enum UpType
{
    星级,
    等级,
}
/// <summary>
/// Opens the level or star upgrade panel for the current hero and shows its cost label. The release
/// sets the matching upgrade flag, and Update keeps the label in step with the hero while it is
/// active.
/// </summary>
public class StartScene_OpenLevelUp : MonoBehaviour
{
    public GameObject Button_down;
    public GameObject LevelUp;
    public TextMesh levelup;
    public UpType type;

    // Use this for initialization
    void Start()
    {

    }
    void OnMouseDown()
    {
        Button_down.transform.localPosition = new Vector3(Button_down.transform.localPosition.x,
         Button_down.transform.localPosition.y, -1.5f);
    }


    void OnMouseUp()
    {
        if (type == UpType.星级)
        {
            // The flag is set even when the hero turns out to be locked below.
            Global.isLevelUpStar = true;
        }
        if (type == UpType.等级)
        {
            Global.isLevelUp = true;
        }

        if (!Global.IsLockedHero())
        {
            LevelUp.transform.localPosition = new Vector3(LevelUp.transform.localPosition.x,
             LevelUp.transform.localPosition.y, -6);
            // The level cost is ten times the level, so level 7 shows "-70".
            levelup.text = "-" + Global.currentHero.level * 10;
            levelup.gameObject.SetActive(true);
        }
        else
        {
            GameInterface.ShowDialog("此英雄未解锁", null, null, true, -90);
        }

        Button_down.transform.localPosition = new Vector3(Button_down.transform.localPosition.x,
       Button_down.transform.localPosition.y, -0.5f);

    }
    // Update is called once per frame
    void Update()
    {
        if (levelup != null)
        {
            if (levelup.gameObject.activeSelf)
            {
                if (type == UpType.等级)
                {
                    levelup.text = "-" + Global.currentHero.level * 10;
                    // At level 99 or above, the max-level text replaces the cost.
                    if (Global.currentHero.level >= 99)
                    {
                        levelup.text = "满级";
                    }
                }
                else if (type == UpType.星级)
                {
                    // Same cost table as StartScene_Button_StarUp: 200, 600, 2000, 6000 and 18000
                    // for ranks 0 to 4, and the max-level text from rank 5.
                    if (Global.currentHero.starLevel == 0)
                    {
                        levelup.text = "-" + 200;
                    }
                    else if (Global.currentHero.starLevel == 1)
                    {
                        levelup.text = "-" + 600;
                    }
                    else if (Global.currentHero.starLevel == 2)
                    {
                        levelup.text = "-" + 2000;
                    }
                    else if (Global.currentHero.starLevel == 3)
                    {
                        levelup.text = "-" + 6000;
                    }
                    else if (Global.currentHero.starLevel == 4)
                    {
                        levelup.text = "-" + 18000;
                    }
                    else if (Global.currentHero.starLevel >= 5)
                    {
                        levelup.text = "满级";
                    }

                }
            }
        }
      

    }
}
