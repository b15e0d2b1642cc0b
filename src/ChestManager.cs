/*
 * Opens a chest once, when a collider on the Player layer enters its trigger: plays a sound, swaps
 * to the opened sprite and spawns memeInside at the spawn point.
 */
using UnityEngine;

public class ChestManager : MonoBehaviour
{
    [SerializeField] GameObject memeInside;
    [SerializeField] Sprite openedSprite;
    [SerializeField] SpriteRenderer myRenderer;
    [SerializeField] Transform memeSpawnPoint;
    [SerializeField] AudioClip OpenSound;
    /// <summary>
    /// Set by ShowMeme; blocks repeat openings from the trigger.
    /// </summary>
    bool isOpenedAlready;
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer != LayerMask.NameToLayer("Player"))
            return;

        if (isOpenedAlready)
            return;

        AudioSource.PlayClipAtPoint(OpenSound,transform.position, 0.1f);

        ShowMeme();

    }

    /// <summary>
    /// Public and unguarded: a direct call skips the sound and the isOpenedAlready check.
    /// </summary>
    public void ShowMeme()
    {
        isOpenedAlready = true;
        myRenderer.sprite = openedSprite;
        Instantiate(memeInside,memeSpawnPoint.position,Quaternion.identity);
    }
}
