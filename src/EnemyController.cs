using UnityEngine;

/// <summary>
/// Base for enemy movers; overrides should call base.Update.
/// </summary>
public abstract class EnemyController : MonoBehaviour
{

    // Update is called once per frame
    protected virtual void Update()
    {
    }
}
