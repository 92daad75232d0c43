/*
 * Pooled projectile: each activation puts it at the player and launches it along the player's look
 * direction, and touching an enemy hurt box spawns a hit effect there. BuletStartDie switches off
 * its collider and BulletDie deactivates the object, so the next activation relaunches it.
 */
using UnityEngine;

public class BulletController : MonoBehaviour
{
    public PlayerMovement playermovement;
    public Rigidbody2D rb;
    public Collider2D coll;
    public GameObject hiteffect;
    public Weapon weapon;
    public float flyspeed = 1f;

    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        coll = GetComponent<Collider2D>();
        weapon = GameObject.Find("Player/WeaponMaster/Weapon").GetComponent<Weapon>();
    }

    void Start()
    {

        

    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("HurtBoxEnemy"))
        {
            Debug.Log("命中");
            Instantiate(hiteffect, collision.transform.position, transform.rotation);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnEnable()
    {
        // playermovement is not assigned in this code, so it must be set before the bullet is
        // first enabled.
        transform.position = playermovement.transform.position;
        coll.enabled = true;
        // Both branches give a velocity of flyspeed along lookdirection: on the left, right
        // becomes -look and the velocity is -flyspeed times that, while the -2 x scale mirrors the
        // sprite.
        if (playermovement.lookdirection.x > 0.01f)
        {
            transform.localScale = new Vector3(2, 1, 1);
            transform.right = playermovement.lookdirection;
            rb.velocity = flyspeed * transform.right;
        }
        else
        {
            transform.localScale = new Vector3(-2, 1, 1);
            transform.right = -playermovement.lookdirection;
            rb.velocity = -flyspeed * transform.right;
        }
        
    }

    public void BuletStartDie()
    {
        coll.enabled = false;

    }
    public void BulletDie()
    {
        gameObject.SetActive(false);
    }
}
