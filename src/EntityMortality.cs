/*
 * Base for killable entities; subclasses define dying and how a damage callback is handled.
 */
using UnityEngine;

public abstract class EntityMortality : MonoBehaviour,IDamageable
{
    [SerializeField]
    protected DeathParts deathPrefab;

    public abstract void Die();
    public abstract void ReceiveDamage(System.Action action);
}
