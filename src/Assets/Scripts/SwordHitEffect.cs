/*
 * Hit effect using EffectBase's timed self-destruction without adding any behavior.
 */
using UnityEngine;

public class SwordHitEffect : EffectBase
{
}
