using UnityEngine;

public class RockMemeManager : MonoBehaviour
{
    [SerializeField] Sprite RockPlayer;

    /// <summary>
    /// Swaps the player sprite and unlocks the guardian condition once this object starts.
    /// </summary>
    private void Start()
    {
        PlayerManager.instance.MyView.sprite = RockPlayer;
        PlayerManager.instance.isTrueRock = true;
    }
}
