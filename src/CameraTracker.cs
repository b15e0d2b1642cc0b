/*
 * Eases the camera toward the target each physics step, never letting its x go left of maxLeft.
 */
using UnityEngine;

public class CameraTracker : MonoBehaviour
{
    [SerializeField] Transform target;
    [SerializeField] float speed;
    [SerializeField] float maxLeft;

    void FixedUpdate()
    {
        // speed is the lerp fraction applied each step; the camera keeps its own z.
        transform.position = Vector3.Lerp(transform.position, new Vector3( (target.position.x < maxLeft) ? maxLeft : target.position.x, target.position.y, transform.position.z), speed);
    }
}
