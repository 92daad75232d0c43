/*
 * Weapon base: subclasses fire a bullet and report [damage, push distance, push force].
 */
using System.Collections.Generic;
using UnityEngine;

// 抽象类
public abstract class Weapon : MonoBehaviour
{
    public float damage;
    public float pushdist;
    public float pushforce;

    public abstract void ReleaseBullet();

    public abstract List<float> HitInfo();
}
