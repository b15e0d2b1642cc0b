/*
 * Each frame, casts a ray of length AttackRange toward the facing side against Targets. If the ray
 * hits an IDamageable, it asks that target to take damage and passes a knockback that pushes the
 * target away and upward.
 */
using UnityEngine;

public class EnemyAttackManager : MonoBehaviour
{
    [SerializeField] float AttackRange;
    [SerializeField] LayerMask Targets;
    [SerializeField] float attackPower;

    public IDamageable CheckForTarget()
    {
        RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector3.right* transform.localScale.x*AttackRange,AttackRange, Targets );
        
        // Null when nothing is hit or the hit object has no IDamageable.
        return hit.collider?.transform.GetComponent<IDamageable>();
    }
    void Update()
    {
        IDamageable target = CheckForTarget();
        // With localScale.x = -1 the ray points left, and the impulse is (-1, 1) * attackPower.
        target?.ReceiveDamage(() =>
        {
            ((MonoBehaviour)target).GetComponent<Rigidbody2D>().AddForce(new Vector2(transform.localScale.x, 1) * attackPower, ForceMode2D.Impulse);
        });
    }

    private void OnDrawGizmos()
    {
        Gizmos.DrawLine(transform.position, transform.position + Vector3.right * transform.localScale.x * AttackRange);
    }
}
