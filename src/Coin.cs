/*
 * When a layer-7 collider enters, adds one to the shared coin count, plays the pickup sound and
 * destroys the coin.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    [SerializeField] AudioClip PickUpSound;
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer != 7)
            return;

        CoinsManager.instance.AddCoin();

        AudioSource.PlayClipAtPoint(PickUpSound,transform.position, 0.1f);

        Destroy(this.gameObject);
    }
}
