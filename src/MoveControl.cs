/*
 * Handles player input each frame. Update keeps the main camera over this object at z -5 and turns
 * W, S, A and D presses into direction changes on the MoveForDirection fetched in Start. The
 * public Player methods make the same calls for other callers. Start must run before any of them,
 * since they use the cached component.
 */
using UnityEngine;
using LitJson;      // 处理Json引用的类


public class MoveControl : MonoBehaviour
{
    private MoveForDirection mforDirection;
    private TextMesh tm;
    private Vector2 touchPosition;
    private Vector2 playerPosition;
    private Vector2 touchPositionOffset;
    private bool isChange;              // 地图是否切换完成。
    private float time;
    private float touchX;
    private float touchY;

    void Start()
    {
        mforDirection = this.gameObject.GetComponent<MoveForDirection>();
        touchPositionOffset = new Vector2(Screen.width / 2, Screen.height / 2);
    }
	

    public void PlayerUp()
    {
        mforDirection.Up();
    }
    public void PlayerDown()
    {
        mforDirection.Down();
    }
    public void PlayerLeft()
    {
        mforDirection.Left();

    }
    public void PlayerRight()
    {
        mforDirection.Right();
    }
    

    void Update()
    {
        playerPosition = new Vector2(GameInterface.player.gameObject.transform.position.x, GameInterface.player.gameObject.transform.position.y);
        Camera.main.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, -5f);

        //根据按键指令移动玩家  
        if (Input.GetKeyDown(KeyCode.W))
        {
            this.mforDirection.Up();
        }
        else if (Input.GetKeyDown(KeyCode.S))
        {
            mforDirection.Down();
        }
        else if (Input.GetKeyDown(KeyCode.A))
        {
            mforDirection.Left();
        }
        else if (Input.GetKeyDown(KeyCode.D))
        {
            mforDirection.Right();
        }
    }
}
