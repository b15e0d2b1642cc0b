/*
 * Fades a UI image in as the player moves rightward across this trigger, and hides it when the
 * player leaves.
 */
using UnityEngine;
using UnityEngine.UI;

public class RockRollingMan : MonoBehaviour
{
    [SerializeField] Image manImage;
    [Range(0, 1)]
    [SerializeField] float maxValue;
    BoxCollider2D col;
    private void Awake()
    {
        col = GetComponent<BoxCollider2D>();
    }
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.layer != 7)
            return;

        Color newColor = manImage.color;

        // Alpha is the player's fraction across the box times maxValue; e.g. box min x 0, width
        // 10, player at x 4, maxValue 0.5 gives 0.2.
        newColor.a = Mathf.Clamp01((PlayerManager.instance.transform.position.x - col.bounds.min.x) / col.bounds.size.x)*maxValue;

        manImage.color = newColor;
    }

    private void OnTriggerExit2D(Collider2D other)
    {

        if (manImage == null)
            return;

        if (other.gameObject.layer != 7)
            return;

        Color newColor = manImage.color;

        newColor.a = 0;
        manImage.color = newColor;
    }
}
