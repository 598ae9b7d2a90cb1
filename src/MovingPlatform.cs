using UnityEngine;

public class MovingPlatform : MonoBehaviour
{
    public Transform posA, posB;
    public float speed;
    PlayerMovement playermovement;
    Rigidbody2D rb;
    Vector3 targetPos, moveDirection;

    private void Awake()
    {
        playermovement = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovement>();
        rb = GetComponent<Rigidbody2D>();
    }

    private void Start()
    {
        targetPos = posB.position;
        DirectionCalculate();
    }

    private void Update()
    {
        //Checks if the platform is at point A and then goes to B
        if(Vector2.Distance(transform.position, posA.position) < 0.1f)
        {
            targetPos = posB.position;
            DirectionCalculate();
        }
        //Checks if the platform is at point B and then goes to A
        if(Vector2.Distance(transform.position, posB.position) < 0.1f)
        {
            targetPos = posA.position;
            DirectionCalculate();
        }
    }

    private void FixedUpdate()
    {
        // Velocity is set each physics step, so the direction is only recomputed on arrival, not
        // every frame.
        rb.velocity = moveDirection * speed;
    }

    private void DirectionCalculate()
    {
        // Normalized so speed alone sets the rate; zero if already at the target.
        moveDirection = (targetPos - transform.position).normalized;
    }
}
