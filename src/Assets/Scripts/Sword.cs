/*
 * Sword weapon: it finds the pooled Bullet under BulletPool, fires it by activating it, and
 * reports damage, push distance and push force, in that order, for EnemyAgent.Hurt.
 */
using System.Collections.Generic;
using UnityEngine;

public class Sword : Weapon
{
    private Rigidbody2D parentrd;
    private Collider2D hitboxcoll;

    public GameObject bullet;


    public Animation attackAnimate;
    public Animation weep;

    void Start()
    {
        parentrd = gameObject.GetComponentInParent<Rigidbody2D>();
        weep = gameObject.GetComponent<Animation>();

        hitboxcoll = GetComponent<Collider2D>();

        bullet = GameObject.Find("BulletPool").transform.Find("Bullet").gameObject;
    }










    // Update is called once per frame
    void Update()
    {
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (hitboxcoll.enabled && collision.CompareTag("HurtboxEnemy"))
        {
            Debug.Log("命中");
        }
    }

    public override List<float> HitInfo()
    {
        List<float> res = new List<float>(3);
        res.Add(damage);
        res.Add(pushdist);
        res.Add(pushforce);
        return res;
    }

    public override void ReleaseBullet()
    {
        // SetActive(true) runs BulletController.OnEnable only when the bullet was inactive, so a
        // bullet still in flight is not relaunched.
        bullet.SetActive(true);
    }
}
