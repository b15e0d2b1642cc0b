/*
 * Patrols a turtle. Each frame it sets its horizontal velocity toward the facing side, then probes
 * a point visionDistance ahead. It turns around when that point has no ground below it or has a
 * layer-8 object there. If the new side also lacks ground, it turns back and stops.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class TurtleEnemyController : EnemyController, IMoveable
{
    [SerializeField] float speed;
    [SerializeField] float visionDistance;
    [SerializeField] float visionDepth = 0.5f;

    Rigidbody2D myRB;

    [SerializeField] LayerMask layers;

    public float MoveSpeed { 
        get => speed;
        set => speed = value; 
    }

    void Awake()
    {
        myRB = GetComponent<Rigidbody2D>();
    }

    bool CheckGround()
    {
        // Multiplying by localScale.x puts the probe on the facing side; the flips below keep
        // scale at (±1, 1, 1).
        if (Physics2D.Raycast(transform.position + transform.right * visionDistance * transform.localScale.x, Vector2.down, visionDepth, layers).collider != null)
            return true;

        return false;
    }

    bool CheckEnemy()
    {
        // No layer mask and a fixed 0.2 length, so any collider just below the probe point is
        // tested.
        var hit = Physics2D.Raycast(transform.position + transform.right * visionDistance * transform.localScale.x, Vector2.down, 0.2f);
        if(hit.collider == null)
            return false;

        return hit.collider.gameObject.layer == 8;

    }

    public void Move()
    {
        // Velocity is set before the checks, so a turn changes direction only from the next frame.
        myRB.velocity = new Vector2(speed * transform.localScale.x, myRB.velocity.y);
        if (!CheckGround() || CheckEnemy())
        {
            transform.localScale = new Vector3(-transform.localScale.x, 1, 1);
            // Re-probes on the new side after the flip.
            if (!CheckGround())
            {
                transform.localScale = new Vector3(-transform.localScale.x, 1, 1);
                // Stuck on a ledge with no ground either way: face the original side and stand
                // still.
                myRB.velocity = new Vector2(0, myRB.velocity.y);
            }
        }
    }

    protected override void Update()
    {
        base.Update();
        Move();
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.magenta;
        var from = transform.position + transform.right * visionDistance * transform.localScale.x;
        Gizmos.DrawLine(from, from + Vector3.down * visionDepth);

    }

}
