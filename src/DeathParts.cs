/*
 * A particle effect that destroys its own object after the particles' maximum start lifetime has
 * passed; SetColor tints their start color.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DeathParts : MonoBehaviour
{
    [SerializeField]
    ParticleSystem myParticles;

    private void Start()
    {
        StartCoroutine(Timer(myParticles.main.startLifetime.constantMax));
    }

    public void SetColor(Color color)
    {
        // MainModule is a struct, but its setters write through to the particle system.
        var main = myParticles.main;
        main.startColor = color;
    }

    IEnumerator Timer(float time)
    {
        yield return new WaitForSeconds(time);

        Destroy(this.gameObject);
    }
}
