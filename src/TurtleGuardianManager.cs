/*
 * Kills the guardian turtle when the player enters this trigger with at least 3 coins and
 * isTrueRock set.
 */
using UnityEngine;

public class TurtleGuardianManager : MonoBehaviour
{
    [SerializeField] TurtleMortality turtle;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer != 7)
            return;

        if (CoinsManager.instance.coinsCount < 3)
            return;

        if (!PlayerManager.instance.isTrueRock)
            return;

        turtle.Die();
    }
}
