/*
 * Moves the player each frame from input. Horizontal input accelerates the player, scaled by
 * deltaTime and reduced in the air. A speed cap undoes any frame that would exceed it. Space jumps
 * only while a downward ray finds ground. Jump is public, so other code can launch the player with
 * any force.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class PlayerController : MonoBehaviour, IMoveable
{
    public Rigidbody2D myRB { get; private set; }

    [SerializeField] float inJumpSpeedMultiplier = 0.5f;
    [SerializeField] float speed;
    [SerializeField] float jumpForce;
    [SerializeField] float maxAngularVelocity;
    [SerializeField] float groundCheckDist;
    [SerializeField] LayerMask jumpableLayerMask;
    [SerializeField] AudioClip jumpSound;
    /// <summary>
    /// Serialized for inspection; each CheckGround overwrites it.
    /// </summary>
    [SerializeField] bool isOnGround;

    public float MoveSpeed
    {
        get { return speed; }
        set { speed = value; }
    }

    private void Awake()
    {
        myRB = GetComponent<Rigidbody2D>();
    }
    bool CheckGround()
    {
        RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.down,groundCheckDist, jumpableLayerMask);
        isOnGround = hit.collider != null;
        return isOnGround;
    }
    public void Move()
    {
        Vector2 direction = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));
       
        float lastVelocity = myRB.velocity.x;

        // E.g. speed 10, deltaTime 0.02, airborne with multiplier 0.5: adds 0.1 to x velocity this
        // frame.
        myRB.velocity += Vector2.right * direction.x * speed * Time.deltaTime * (isOnGround ? 1 : inJumpSpeedMultiplier);

      
        // maxAngularVelocity works as a horizontal speed cap; instead of clamping, it restores the
        // previous x velocity, so a frame that crosses the cap adds nothing.
        if (direction.x * speed > 0f && myRB.velocity.x > maxAngularVelocity ||
            direction.x * speed < 0f && myRB.velocity.x < -maxAngularVelocity)
        {           
            myRB.velocity = new Vector2(lastVelocity, myRB.velocity.y);
        }


        // Checked after the acceleration, so the acceleration above uses isOnGround from the
        // previous frame.
        CheckGround();

        if (Input.GetKeyDown(KeyCode.Space) && isOnGround)
        {
            AudioSource.PlayClipAtPoint(jumpSound, transform.position, 0.1f);
            Jump(jumpForce);
        }   

    }
    public void Jump(float force)
    {
        // Clearing vertical velocity first keeps jump height independent of falling speed.
        myRB.velocity = new Vector2(myRB.velocity.x, 0);
        myRB.AddForce(Vector2.up * force,ForceMode2D.Impulse);
    }

    void Update()
    {
        Move();
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawLine(transform.position, transform.position + Vector3.down * groundCheckDist);
    }

}
