/// <summary>
/// Anything that traps and enemies can hurt; the damage effect comes in as a callback.
/// </summary>
public interface IDamageable
{
    void ReceiveDamage(System.Action action);
    void Die();
}
