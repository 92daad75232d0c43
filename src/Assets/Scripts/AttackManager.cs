using UnityEngine;

/// <summary>
/// Both Unity callbacks are empty, so attaching this component changes nothing at runtime.
/// </summary>
public class AttackManager : MonoBehaviour
{
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
