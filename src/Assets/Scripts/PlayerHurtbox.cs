/*
 * Passes enemy hitboxes tagged HitBoxEnemy to PlayerAgent.Hurt and ignores further contacts for
 * 0.2 seconds after each accepted one.
 */
using UnityEngine;

public class PlayerHurtbox : MonoBehaviour
{
    private bool invalid;
    private float cd;

    private PlayerAgent parent;
    // Start is called before the first frame update
    void Start()
    {
        parent = gameObject.GetComponentInParent<PlayerAgent>();
    }

    void FixedUpdate()
    {

    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("HitBoxEnemy") && !invalid)
        {
            Debug.Log("被击中");
            invalid = true;
            cd = 0.2f;
            parent.Hurt(collision.GetComponent<EnemyBulletController>());
            // This 0.2 s lock is separate from PlayerAgent's invalidtime window, and a hit lands
            // only when both have cleared.
            Invoke("ReturnValid", cd);
        }
    }
    private void ReturnValid()
    {
        invalid = false;
    }
}
