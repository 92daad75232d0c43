/*
 * Links an enemy attack hitbox to the EnemyAgent whose HitInfo supplies its damage.
 */
using UnityEngine;

public class EnemyBulletController : MonoBehaviour
{
    public EnemyAgent enemy;
}
