/*
 * Enemy hurt box that passes each overlapping Hitbox-tagged object, read as a player bullet, to
 * the parent EnemyAgent's Hurt.
 */
using UnityEngine;

public class EnemyHurtbox : MonoBehaviour
{
    private bool invalid;
    private float cd;

    private EnemyAgent parent;

    // Start is called before the first frame update
    void Start()
    {
        parent = gameObject.GetComponentInParent<EnemyAgent>();
    }

    private void FixedUpdate()
    {
        if (invalid) // 使命中无效的时间
        {
            cd -= Time.deltaTime;
            if (cd < 0)
            {
                invalid = false;
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Hitbox"))
        {
            // Repeat hits during the invulnerable window are filtered inside EnemyAgent.Hurt.
            parent.Hurt(collision.GetComponent<BulletController>());
        }
    }
}
