using UnityEngine;

/// <summary>
/// Moves the character it sits on while enabled: the horizontal axis sets the x velocity, a short
/// ray down against the ground layer sets isGrounded, and the character faces the way it walks.
/// </summary>
public class CharacterControllerV2 : MonoBehaviour
{
    public float speed = 5f;
    public float horizontalInput;
    public bool isGrounded;

    public LayerMask groundLayer;
    // Measured from the character's centre, so a little more than half its height.
    public float groundCheckDistance = 1.1f;

    public Animator animator;
    private Rigidbody2D rb;

    void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        horizontalInput = Input.GetAxis("Horizontal");
        // Only x is driven, so falling and landing are left to the physics.
        rb.velocity = new Vector2(horizontalInput * speed, rb.velocity.y);

        isGrounded = Physics2D.Raycast(transform.position, Vector2.down, groundCheckDistance, groundLayer).collider != null;

        animator.SetFloat("speed", Mathf.Abs(horizontalInput));

        // Mirroring the whole object keeps children such as grabDetect and boxHolder in front.
        if (horizontalInput > 0)
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
        else if (horizontalInput < 0)
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
    }
}
