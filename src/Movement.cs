using UnityEngine;

/// <summary>
/// Moves the player toward the mouse while the left button is held.
/// </summary>
public class Movement : MonoBehaviour
{
    //Player's RigidBody;
    public static Rigidbody2D rigid;
    //Velocity of the player
    public float velocity = 5f;
    //Main Camera referente to the scene
    private Camera cam;
    //Where the player should go
    private Vector3 destiny;
    //Where the player is going
    private Vector2 direction;
    /// <summary>
    /// Static flags are read by other scripts; canMove is cleared by StopMovement and set again by
    /// HomeAction.UpgradeEnd.
    /// </summary>
    public static bool isMoving;
    public static bool canMove = true;

    private void Awake()
    {
        //Setting rigid value
        rigid = GetComponent<Rigidbody2D>();
        //Debuging to make sure that the player's RigidbBody isn't null
        if (rigid == null)
        {
            Debug.Log("NULL REFERENCE ERROR! Missing Rigidbody2D.");
        }
        
        //Setting cam value
        cam = Camera.main;
        //Debuging to make sure that the MainCamera isn't null
        if (cam == null)
        {
            Debug.Log("NULL REFERENCE ERROR! Missing MainCamera.");
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetMouseButton(0) && canMove == true)
        {
            isMoving = true;
            destiny = cam.ScreenToWorldPoint(Input.mousePosition);

            // Within 0.1 units of the cursor the player stops, so it does not jitter around the
            // target.
            if(Vector2.Distance(destiny, transform.position) < 0.1)
            {
                rigid.velocity = Vector2.zero;
            } else
            {
                // ScreenToWorldPoint keeps the camera's z, but the Vector2 assignment drops z
                // before normalizing.
                direction = destiny - transform.position;   
                direction.Normalize();

                rigid.velocity = direction * velocity;
            }
        }else
        {
            isMoving = false;
            rigid.velocity = Vector2.zero;
        }
        
    }

    public void StopMovement()
    {
        // Sends the player to the world origin and blocks input until movement is re-enabled.
        transform.position = Vector3.zero;
        canMove = false;
    }
}
