/*
 * Kills anything IDamageable that collides with it by passing Die as the damage action.
 */
using UnityEngine;

public class TrapManager : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D other)
    {
        IDamageable target = other.collider.GetComponent<IDamageable>();
        if (target == null)
            return;

        target.ReceiveDamage(() => target.Die());

    }
}
