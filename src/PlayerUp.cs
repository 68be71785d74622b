/*
 * Controls the bouncing ball: it scores height climbed, bounces upward on landing on Floor-tagged
 * objects, wraps around the horizontal screen edges and moves sideways with the A and D keys. A
 * collision only sets the floor flag; the next Update applies the upward force and clears it, so
 * each landing gives one push.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerUp : MonoBehaviour
{
    //弹性小球的出生点
    private float bornPoint = -1.213f;

    //向上的力
    public float Speed = 400f;

    //水平移动速度
    public float rightSpeed = 100f;
    public float leftSpeed;
    public bool floor;
    private bool isInFloor;
    private Rigidbody2D rig;
    private Collider2D col;

    private SpriteRenderer ballColor;
    public Text currentScore;
    public Text maxScroe;
    private float currentDistance;
    private float maxDistance;

    private bool isDown;

    // Start is called before the first frame update
    void Start()
    {
        rig = GetComponent<Rigidbody2D>();
        col = GetComponent<Collider2D>();
        ballColor = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // Example: at y 3.5 the distance is 4.713 and the score shows 4, since the cast truncates.
        currentDistance = transform.position.y - bornPoint;
        currentScore.text = ((int) currentDistance).ToString();

        // The best score only rises, so falling back does not lower it.
        if (maxDistance < currentDistance)
        {
            maxDistance = currentDistance;
            maxScroe.text = ((int) maxDistance).ToString();
        }

        if (floor)
        {
            rig.AddForce(Vector2.up * Speed);
	       //控制反弹只能一次
            floor = false;
        }

        // Crossing either edge at 3.22 teleports the ball to just inside the opposite side.
        if (transform.position.x>=3.22f)
        {
            transform.position = new Vector2(-2.44f,transform.position.y);
        }
        if (transform.position.x <= -3.22f)
        {
            transform.position = new Vector2(2.42f, transform.position.y);
        }

        //按下A键的时候向负方向移动
        if (Input.GetKey(KeyCode.A))
        {
            transform.Translate(Vector2.left * leftSpeed * Time.deltaTime);
        }

        //按下D键的时候向正方向移动
        if (Input.GetKey(KeyCode.D))
        {
            transform.Translate(Vector2.right * rightSpeed * Time.deltaTime);
        }
    }

    //和 和 Floor对象碰撞的时候
    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.CompareTag("Floor"))
        {
            // Clearing vertical speed first makes every bounce start from zero vertical speed,
            // whatever the fall speed was.
            rig.velocity = new Vector2(rig.velocity.x, 0);
            floor = true;
        }
        
    }
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.CompareTag("Floor"))
        {
            isInFloor = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Floor"))
        {
            isInFloor = false;
        }
    }
}
