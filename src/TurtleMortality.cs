/*
 * Turtle death destroys the object and spawns deathPrefab; damage runs the action directly.
 */
using UnityEngine;

public class TurtleMortality : EntityMortality
{
    public override void Die()
    {
        // Destroy takes effect at the end of the frame, so transform is still readable below.
        Destroy(this.gameObject);
        Instantiate(deathPrefab,transform.position,Quaternion.identity);
    }

    public override void ReceiveDamage(System.Action action)
    {
        action();
    }
}
