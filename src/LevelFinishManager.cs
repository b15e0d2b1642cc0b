/*
 * Loads scene sceneID asynchronously when a layer-7 collider enters this trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelFinishManager : MonoBehaviour
{
    [SerializeField] int sceneID;
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer != 7)
            return;

        SceneManager.LoadSceneAsync(sceneID);
    }
}
