/*
 * Handles player death and respawn. Die plays a sound, leaves grey particles, deactivates the
 * player and shows a death screen three units above. Respawn reactivates the player at the
 * position recorded in Start, with zero velocity. ReceiveDamage runs the attacker's action, then
 * ignores damage for invulableTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerMortality : EntityMortality
{
    [SerializeField] float invulableTime = 0.1f;
    bool invulnerable;
    [SerializeField] GameObject DeathScreen;
    [SerializeField] AudioClip DeathSound;
    Vector3 spawnPoint;
    // Start is called before the first frame update
    void Start()
    {
        // Recorded once, so every respawn returns to the starting position.
        spawnPoint = transform.position;
    }

    public override void Die()
    {
        AudioSource.PlayClipAtPoint(DeathSound, transform.position, 0.1f);
        Instantiate(deathPrefab, transform.position, Quaternion.identity).SetColor(Color.grey);
        this.gameObject.SetActive(false);
        Instantiate(DeathScreen, transform.position + Vector3.up*3, Quaternion.identity);
    }

    public void Respawn()
    {
        gameObject.SetActive(true);
        // Clears any invulnerability left over from before death.
        invulnerable = false;
        transform.position = spawnPoint;
        PlayerManager.instance.MyController.myRB.velocity = Vector2.zero;
    }

    public override void ReceiveDamage(System.Action action)
    {
        if (invulnerable)
            return;

        action();
        invulnerable = true;
        // If the action killed the player, the object is inactive and cannot start a coroutine, so
        // the flag is cleared here instead.
        if (!gameObject.activeSelf)
        {

            invulnerable = false;
            return;
        }

        StartCoroutine(Invulnerability());

    }

    IEnumerator Invulnerability()
    {
        yield return new WaitForSeconds(invulableTime);

        invulnerable = false;
    }

}
