/*
 * Player controller driven by a state machine. Each physics step runs the current Idle, Run or
 * Attack state, which calls back here to turn WASD into a force, aim at the mouse and latch the
 * attack button. The step then copies isWalk and isAttack into the animator, and lookdirection
 * also steers the weapon and the bullet.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    // 状态机实现的属性
    public bool isWalk;
    public bool isAttack;
    public StateMachine<PlayerMovement> stateMachine;

    // rigidbody
    private Rigidbody2D rd;

    // 基础属性
    
    [SerializeField]
    public float walkspeed;

    public bool iatk;
    public float rotatespeed = 10f;

    // 方向
    Vector2 globalup = new Vector2(0, 1);
    Vector2 globalright = new Vector2(1, 0);

    // 绝对参考系
    public PlayerAgent player;

    //动画
    public Animator anim;

    // attack
    public Vector3 lookdirection;

    public GameObject body;
    public GameObject weapon;
    public GameObject weaponMaster;
    private void Awake()
    {
        anim = GetComponent<Animator>();
    }
    // Start is called before the first frame update
    void Start()
    {
        rd = GetComponent<Rigidbody2D>();
        player = GetComponent<PlayerAgent>();

        // 初始化状态机
        stateMachine = new StateMachine<PlayerMovement>(this, PlayerIdleState.Instance);



        //实例化武器
        lookdirection = transform.right;
        weapon = GameObject.Find("Weapon");
        weaponMaster = GameObject.Find("WeaponMaster");
        body = GameObject.Find("Body");
    }



    void FixedUpdate()
    {
        // The state runs before the animator parameters are set, so the animator sees this step's
        // flags.
        stateMachine.SMUpdate(); // 更新状态机

        // 更新动画
        anim.SetBool("isWalk", isWalk);
        anim.SetBool("isAttack", isAttack);
    }


    // 公用模块

    public bool CheckAttack()
    {
        // Once true, isAttack stays true until AttackEnd or PlayerIdleState.Enter clears it, even
        // after the button is released.
        if (isAttack == false) isAttack = Input.GetMouseButton(0);
        return isAttack;
    }

    public bool CheckMovementGlobal()
    {
        bool WC = Input.GetKey(KeyCode.W);
        bool SC = Input.GetKey(KeyCode.S);
        bool AC = Input.GetKey(KeyCode.A);
        bool DC = Input.GetKey(KeyCode.D);
        Vector2 force = new Vector2(0, 0);

        isWalk = true;
        // Diagonals use 0.707107 per axis so their length is 1 and matches straight movement. Key
        // pairs are checked first, so W with A beats W alone, while W with S falls through to
        // plain W.
        if (WC && AC) force = new Vector2(-0.707107f, 0.707107f);
        else if (WC && DC) force = new Vector2(0.707107f, 0.707107f);
        else if (AC && SC) force = new Vector2(-0.707107f, -0.707107f);
        else if (DC && SC) force = new Vector2(0.707107f, -0.707107f);
        else if (WC) force = new Vector2(0, 1);
        else if (AC) force = new Vector2(-1, 0);
        else if (SC) force = new Vector2(0, -1);
        else if (DC) force = new Vector2(1, 0);
        else isWalk = false;

        // In FixedUpdate, deltaTime is the fixed step, so the force tracks walkspeed, which
        // PlayerAttackState halves during attacks.
        rd.AddForce(walkspeed * force * Time.deltaTime); // 通过看力施加的方向对角色进行移动

        return isWalk;
    }

    /// <summary>
    /// Pushes along the player's own axes: 10 forward, 5 back and 8 to each side.
    /// </summary>
    private void CheckMovementLocal()
    {
        // 刚体运动检测
        if (Input.GetKey(KeyCode.W))
        {
            rd.AddForce(transform.up * 10.0f);
        }
        if (Input.GetKey(KeyCode.S))
        {
            rd.AddForce(transform.up * -5.0f);
        }
        if (Input.GetKey(KeyCode.A))
        {
            rd.AddForce(transform.right * -8.0f);
        }
        if (Input.GetKey(KeyCode.D))
        {
            rd.AddForce(transform.right * 8.0f);
        }
    }

    public void LookAtMouse()
    {
        // 把屏幕坐标转换为世界坐标
        Vector2 mpos = Input.mousePosition; // 屏幕坐标
        Vector2 mpos_a = Camera.main.ScreenToWorldPoint(mpos) - transform.position;

        lookdirection = mpos_a.normalized; // 朝向

        Debug.DrawLine(transform.position, transform.position + 4 * lookdirection, Color.green);

        // 角色朝向控制
        if(lookdirection.x > 0.01f)
        {
            // An x above 0.01 faces right, and a look straight up or down falls to the left
            // branch.
            transform.localScale = new Vector3(1, 1, 1);


            // 武器朝向控制
            weaponMaster.transform.right = lookdirection;
        }
        else
        {
            transform.localScale = new Vector3(-1, 1, 1);
            // Negated because the parent's -1 x scale mirrors the weapon, so it still points
            // toward the mouse.
            weaponMaster.transform.right = -lookdirection;
        }
    }


}
