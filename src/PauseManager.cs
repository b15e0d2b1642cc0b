/*
 * Toggles pause with Escape while the player object is active, freezing time through timeScale and
 * showing the pause menu; MenuManager's retry also calls ChangeState.
 */
using UnityEngine;

public class PauseManager : MonoBehaviour
{
    bool isPaused = false;
    [SerializeField] GameObject pauseMenu;
    public static PauseManager instance { get; private set; }

    private void Awake()
    {
        instance = this;
    }

    private void Update()
    {

        // No pausing while the player is dead and inactive.
        if (!PlayerManager.instance.gameObject.activeSelf)
            return;

        if(Input.GetKeyDown(KeyCode.Escape))
        {
            ChangeState();
        }
    }

    public void ChangeState()
    {
        isPaused = !isPaused;

        Time.timeScale = isPaused ? 0 : 1;

        pauseMenu.SetActive(isPaused);

    }
}
