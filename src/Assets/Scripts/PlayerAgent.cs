/*
 * Player health and attack hooks. Hurt, called by PlayerHurtbox with an enemy hitbox, applies that
 * enemy's knockback and damage, flashes the sprite, shakes the camera and blocks further hits for
 * invalidtime seconds. If hp is at zero or below when that window ends, hp is refilled and
 * EnemyManager.isgameover is set, which pauses the game. The attack methods fire the weapon's
 * bullet and clear PlayerMovement.isAttack.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerAgent : MonoBehaviour
{
    public float invalidtime = 0.4f;
    // 内部零件
    private Rigidbody2D rd;
    private Weapon weapon;

    // public fields
    public int maxhp;
    public int hp;
    public PlayerMovement player;
    public bool invalid;


    private SpriteRenderer sp;
    private EnemyManager enemyManager;


    private CameraControll cam;
    private void Awake()
    {
        player = GetComponent<PlayerMovement>();
        enemyManager = GameObject.Find("EnemyManager").GetComponent<EnemyManager>();
        cam = GameObject.Find("Main Camera").GetComponent<CameraControll>();
        sp = transform.Find("Body").GetComponent<SpriteRenderer>();
        weapon = transform.GetComponentInChildren<Weapon>();
    }
    void Start()
    {
        rd = GetComponent<Rigidbody2D>();
        hp = maxhp;
    }



    public void Hurt(EnemyBulletController bullet)
    {
        if (!invalid)
        {
            Debug.Log("攻击者：" + bullet.name);
            // hitinfo is [damage, push distance, push force], from EnemyAgent.HitInfo.
            List<float> hitinfo = bullet.enemy.HitInfo();
            Vector3 direction = (transform.position - bullet.transform.position).normalized;
            transform.position = transform.position +  hitinfo[1] * direction; // 后退
            rd.velocity = direction * hitinfo[2];
            hp -= (int)hitinfo[0];
            invalid = true;
            sp.material.SetFloat("_FlashAmount", 1);
            Invoke("RecoverFromHurt", invalidtime); // 失效时间过后，恢复原样

            cam.CallShake(0.3f, 0.5f);
        }
    }

    private void RecoverFromHurt()
    {
        invalid = false;
        sp.material.SetFloat("_FlashAmount", 0);
        if (hp <= 0)
        {
            Debug.Log("you dead");
            PlayerDie();
        }
    }

    public void PlayerDie()
    {
        // hp is refilled here because ResetGame resets only enemies, level and score.
        hp = maxhp;
        enemyManager.isgameover = true;
    }



    // 动画相关
    public void StartAttack()  //开始挥舞武器动画
    {
        Debug.Log("开始攻击动画");
        // PlayerAttackState.Enter calls this, launching the pooled bullet with a light shake.
        weapon.ReleaseBullet();
        cam.CallShake(0.1f, 0.2f);
    }
    public void AttackReleaseBullet()
    {
        Debug.Log("释放剑气");
        weapon.ReleaseBullet();
    }
    public void AttackPost()
    {


    }
    public void AttackEnd()
    {
        Debug.Log("攻击结束");
        // Clearing isAttack is what makes PlayerAttackState switch back to Idle.
        player.isAttack = false;
    }

}
