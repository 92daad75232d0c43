/*
 * Enemy health and hit response: a player bullet's weapon stats knock the enemy back, lower its hp
 * and start a flashing invulnerable window. If hp is at or below zero when that window ends, the
 * enemy spawns an explosion, is destroyed through EnemyManager and adds 1000 to the score. Its own
 * stats are offered in the same list layout for hurting the player.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyAgent : MonoBehaviour
{
    private Rigidbody2D rd;
    public EnemyManager enemyManager;

    // 属性
    public int maxhp;
    public int hp;

    // 广义伤害属性
    public float damage;
    public float pushdist;
    public float pushforce;

    private bool invalid;


    private CameraControll cam;
    private SpriteRenderer sp;

    [Header("Hurt")]
    public float invalidtime;


    [SerializeField]
    private GameObject explodeeffect;
    [SerializeField]
    private GameObject cuteffect;

    private GameObject thisexplodeeffect;
    private GameObject thiscuteffect;
    // Start is called before the first frame update
    void Start()
    {
        enemyManager = GameObject.Find("EnemyManager").GetComponent<EnemyManager>();
        rd = GetComponent<Rigidbody2D>();

        hp = maxhp;

        sp = transform.Find("Body").GetComponent<SpriteRenderer>();

        cam = GameObject.Find("Main Camera").GetComponent<CameraControll>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Hurt(BulletController bullet)
    {
        if (!invalid)
        {
            Debug.Log("攻击者：" + bullet.name);
            // hitinfo is [damage, push distance, push force], as Weapon.HitInfo builds it.
            List<float> hitinfo = bullet.weapon.HitInfo();
            Vector3 direction = (transform.position - bullet.transform.position).normalized;
            transform.position = transform.position + hitinfo[1] * direction; // 后退
            rd.velocity = direction * hitinfo[2];
            // Damage is truncated to int, so 12.7 removes 12 hp.
            hp -= (int)hitinfo[0];
            invalid = true;
            sp.material.SetFloat("_FlashAmount", 1);
            // Death is checked only after invalidtime, so an enemy at 0 hp lingers and ignores
            // hits until then.
            Invoke("RecoverFromHurt", invalidtime); // 失效时间过后，恢复原样

            cam.CallShake(0.2f, 0.3f);
        }

    }

    private void RecoverFromHurt()
    {
        invalid = false;
        sp.material.SetFloat("_FlashAmount", 0);
        if(hp <= 0)
        {
            EnemyDie();
        }
    }

    private void EnemyDie()
    {
        Debug.Log("dead");

        thisexplodeeffect = Instantiate(explodeeffect, transform.position, Quaternion.identity);

        // RemoveEnemy destroys the object and lowers the live count that triggers the next wave.
        enemyManager.RemoveEnemy(gameObject);
        enemyManager.score += 1000;
    }

    public List<float> HitInfo()
    {
        List<float> res = new List<float>(3);
        res.Add(damage);
        res.Add(pushdist);
        res.Add(pushforce);
        return res;
    }
}
