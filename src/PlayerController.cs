/*
 * Drives a 2D player from horizontal input and a jump button, flips it by scale sign, and reports
 * speed and grounding to its animator. Touching a fall-detector trigger, which follows the
 * player's x, returns it to the last checkpoint reached, or to its start position.
 */
using System.Runtime.CompilerServices;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    public float speed = 5f;
    public float jumpSpeed = 8f;

    private float direction;

    private Rigidbody2D body;

    public Transform groundCheck;
    public float groundCheckRadius;
    public LayerMask groundLayer;
    private bool isTouchingGround;

    private Vector3 respawnPlayer;
    private bool doubleJump;

    public CrystalManager cm;



    private Animator PlayerAnimation;

    private Vector2 RespawnFlag;

    public GameObject fallDetector;
    // Start is called before the first frame update
    void Start()
    {
        body = GetComponent<Rigidbody2D>();
        PlayerAnimation = GetComponent<Animator>();

        // The start position is the respawn point until a checkpoint is touched.
        RespawnFlag = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        
        // Any ground-layer collider within the radius counts as grounded; the result is converted
        // to bool.
        isTouchingGround = Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius, groundLayer);

        direction = Input.GetAxis("Horizontal");
        Debug.Log(direction);
        
        if (direction > 0)
        {
            body.velocity = new Vector2(direction * speed, body.velocity.y);
            // Scale sign is the facing direction the camera reads to pick its lead side.
            transform.localScale = new Vector2(3.2474f, 3.2474f);
        }
        else if (direction < 0)
        {
            body.velocity = new Vector2(direction * speed, body.velocity.y);
            transform.localScale = new Vector2(-3.2474f, 3.2474f);
        }
        else
        {
            body.velocity = new Vector2(0, body.velocity.y);
        }

        
        if (Input.GetButtonDown("Jump"))
        {
            if (isTouchingGround)
            {
                // Only vertical speed is replaced, so horizontal motion set above carries through
                // the jump.
                body.velocity = new Vector2(body.velocity.x, jumpSpeed);
            }
        }


        //player animation
        PlayerAnimation.SetFloat("Speed", Mathf.Abs(body.velocity.x));
        PlayerAnimation.SetBool("OnGround", isTouchingGround);


        // Only x follows the player, so the detector stays at its own fixed height.
        fallDetector.transform.position = new Vector2(transform.position.x, fallDetector.transform.position.y);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "FallDetector")
        {
            transform.position = RespawnFlag;
        }
        else if(!other.gameObject.CompareTag("crystal"))
        {
            if(other.tag == "Checkpoint")
            {
                RespawnFlag = transform.position;
            }
        }
    }
}
