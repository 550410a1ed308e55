/*
 * Reads keyboard input to change the player's type and to move it sideways within fixed bounds.
 * move is also called by on-screen buttons.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public float speed = 5;
    private Rigidbody2D rigid;
    private Player player;
    // Start is called before the first frame update
    void Start()
    {
        player = GetComponent<Player>();
        rigid = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // Zeroing velocity each frame stops collisions from pushing the player around.
        rigid.velocity = new Vector3(0, 0, 0);
        // Each key pair sets the sprite set and the tag that Rubbish compares on collision.
        if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.Alpha1))
        {
            player.change(1);
            transform.tag = "Type3";
        }
        if (Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.Alpha2))
        {
            player.change(2);
            transform.tag = "Type2";
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.Alpha3))
        {
            player.change(3);
            transform.tag = "Type1";
        }
        if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.Alpha4))
        {
            player.change(4);
            transform.tag = "Type4";
        }
        float h = Input.GetAxis("Horizontal");
        move(h);
    }

    public void move(float h)
    {
        // Example: x=1.9, h=1, speed 5, deltaTime 0.02 gives 2.0, which is clamped to 1.95.
        float nextX = transform.position.x + h * speed * Time.deltaTime;
        if (nextX<-1.95f)
        {
            nextX = -1.95f;
        }
        if (nextX>1.95f)
        {
            nextX = 1.95f;
        }
        transform.position = new Vector3(nextX,transform.position.y,transform.position.z);
    }
}
