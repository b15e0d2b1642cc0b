/*
 * Stomp trigger: when a layer-7 collider enters, bounces the player with playerBounceForce, plays
 * a death sound and kills the turtle through myMortarity if it is assigned.
 */
using UnityEngine;

[RequireComponent(typeof(TurtleEnemyController))]
public class TurtleEnemyManager : MonoBehaviour
{
    [SerializeField] float playerBounceForce = 200f;
    [SerializeField] GameObject deathPrefab;
    [SerializeField] AudioClip DeathSound;
    [SerializeField] EntityMortality myMortarity;


    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer != 7)
            return;

        PlayerManager.instance.MyController.Jump(playerBounceForce);

        AudioSource.PlayClipAtPoint(DeathSound, transform.position, 0.1f);

        myMortarity?.Die();


    }
}
