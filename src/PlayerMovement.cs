/*
 * Side-scrolling player controller: Update reads horizontal input, buffers jump presses and
 * raycasts for ground, and FixedUpdate applies that state to the Rigidbody2D. Horizontal speed is
 * set directly each physics step. Gravity scale changes with the grounded and vertical state,
 * giving quick falls and shorter jumps when Space is released. It also drives the facing
 * direction, the movement and jump sounds, and the animator's Speed and isJumping parameters.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerMovement : MonoBehaviour
{
    public Animator animator;
    public AudioSource slimeMove, slimeJump;
    public Vector3 rayOffset;
    public LayerMask groundLayer;
    Rigidbody2D playerRB;
    float moveInput, jumpTimer;
    bool onGround, isMoving;
    float rayLength = .6f;
    bool isFacingRight = true;
    float walkSpeed = 10f;
    float jumpForce = 5f;
    float jumpDelay = 0.1f;
    float gravity = 1f;
    float fallMultiplier = 5f;

    // Start is called before the first frame update
    void Start()
    {
        playerRB = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        moveInput = Input.GetAxisRaw("Horizontal");

        animator.SetFloat("Speed", Mathf.Abs(moveInput));

        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Buffers the press: a jump still happens if the player lands within 0.1 s of
            // pressing, because FixedUpdate compares jumpTimer with the current time.
            jumpTimer = Time.time + jumpDelay;
        }

        //Check whether the player is on the ground
        onGround = Physics2D.Raycast(transform.position + rayOffset, Vector2.down, rayLength, groundLayer) || Physics2D.Raycast(transform.position - rayOffset, Vector2.down, rayLength, groundLayer);

    }

    private void FixedUpdate()
    {
        movePlayer();

        if ((moveInput > 0) && !isFacingRight)
        {
            Flip();
        }
        else if ((moveInput < 0) && isFacingRight)
        {
            Flip();
        }

        if (onGround)
        {
            // Gravity is switched off while grounded and returns as soon as neither ray hits the
            // ground layer.
            playerRB.gravityScale = 0;
        }
        else
        {
            playerRB.gravityScale = gravity;

            if (playerRB.velocity.y < 0)
            {
                // Falling uses 1 × 5 = 5 times gravity, while rising with Space released uses 2.5,
                // which cuts the jump short.
                playerRB.gravityScale = gravity * fallMultiplier;
            }
            else if (playerRB.velocity.y > 0 && !Input.GetKey(KeyCode.Space))
            {
                playerRB.gravityScale = gravity * (fallMultiplier / 2);
            }
        }

        if(playerRB.velocity.x != 0)
        {
            isMoving = true;
        } else
        {
            isMoving = false;
        }

        if (isMoving)
        {
            if(!slimeMove.isPlaying)
            {
                slimeMove.Play();
            }

        } else
        {
            slimeMove.Stop();
        }

        if(!onGround)
        {
            animator.SetBool("isJumping", true);

        }
        else if(onGround)
        {
            animator.SetBool("isJumping", false);

        }


        if (jumpTimer > Time.time && onGround)
        {
            Jump();
        }
    }

    private void movePlayer()
    {
        playerRB.velocity = new Vector2(moveInput * walkSpeed, playerRB.velocity.y);
    }

    void Flip()
    {
        isFacingRight = !isFacingRight; 
        playerRB.transform.rotation = Quaternion.Euler(0f, isFacingRight ? 0 : 180, 0f);
    }

    void Jump()
    {
        slimeJump.Play();
        // Clearing vertical velocity first makes each jump start from the same upward speed,
        // whatever the prior vertical motion. Zeroing jumpTimer afterwards stops the buffered
        // press from firing again.
        playerRB.velocity = new Vector2(playerRB.velocity.x, 0);
        playerRB.AddForce(Vector2.up * jumpForce, ForceMode2D.Impulse);
        jumpTimer = 0;
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawLine(transform.position + rayOffset, (transform.position + rayOffset) + Vector3.down * rayLength);
        Gizmos.DrawLine(transform.position - rayOffset, (transform.position - rayOffset) + Vector3.down * rayLength);

        
    }
}
