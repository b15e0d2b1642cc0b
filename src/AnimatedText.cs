using UnityEngine;

/// <summary>
/// Moves this object along its own up axis every frame, so a rotated object drifts sideways.
/// </summary>
public class AnimatedText : MonoBehaviour
{
    [SerializeField] float speed;

    // Update is called once per frame
    void Update()
    {
        transform.position += transform.up* Time.deltaTime*speed;
    }
}
