using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{

    [SerializeField] Image SoundIcon;
    [SerializeField] Sprite activeSound;
    [SerializeField] Sprite inActiveSound;

    /// <summary>
    /// Sounds start enabled unless the listener is paused; the toggle pauses the AudioListener rather than muting volumes.
    /// </summary>
    public bool isSoundsEnabled { get; private set; } = true;
    public static MenuManager instance { get; private set; }

    private void Awake()
    {
        instance = this;
        if (AudioListener.pause)
            ChangeSoundsEnabled();
    }

    public void ChangeSoundsEnabled()
    {
        isSoundsEnabled = !isSoundsEnabled;

        AudioListener.pause = !isSoundsEnabled;

        // Keeps the icon matched to the current state after every toggle.
        SoundIcon.sprite = isSoundsEnabled? activeSound : inActiveSound;
    }
    public void Exit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Respawns first, then toggles pause, so this assumes the game is currently paused.
    /// </summary>
    public void RetryButton()
    {
        PlayerManager.instance.MyMortality.Respawn();
        PauseManager.instance.ChangeState();
    }
}
