/*
 * Destroys its own GameObject vanishtime seconds after Start, one second by default.
 */
using UnityEngine;

public class EffectBase : MonoBehaviour
{
    public float vanishtime = 1;

    private void Start()
    {
        Invoke("DestroyEffect", vanishtime);
    }

    private void Update()
    {

    }
    public void DestroyEffect()
    {
        Destroy(gameObject);
    }
}
