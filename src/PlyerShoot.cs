/*
 * Lets the player press on the ball, drag to aim with a line, and release to launch it away from
 * the pointer, with force scaled by the drag length, while showing height above a start point as a
 * score. Every frame the position and airborne flag are saved to PlayerPrefs, and Start restores
 * them, so reloading the scene resumes where the ball was; PlayAgain clears them. Collision
 * callbacks set inSky and park the ball on Floor objects by parenting it to them. ShowUI changes
 * gravity in 10-unit height bands and turns on hint objects from textAni while isSomeAniPlay is
 * false.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
public class PlyerShoot : MonoBehaviour
{
    private Vector3 MousePos;
    private bool updateBall;
    public bool inSky;
    private Rigidbody2D rig;
    private LineRenderer line;
    /// <summary>
    /// World y that counts as zero score; currentDistance is the ball's y minus this.
    /// </summary>
    private float bornPoint = -1.213f;
    public Text currentScore;
    public Text maxScroe;
    private float currentDistance;
    private float maxDistance;
    public Test tes;
    private AudioSource audioSource;
    public float gravityScale=1;
    public int distanceStep = 10;
    public int lastDistanceStep=0;
    public float forceDistance;
    public GameObject[] textAni;
    public GameObject exitUI;
    public bool isSomeAniPlay = true;
    private Vector2 m_preVelocity = Vector3.zero;

    void Start()
    {
        rig = GetComponent<Rigidbody2D>();
        line = transform.Find("Line").GetComponent<LineRenderer>();
        audioSource = GetComponent<AudioSource>();
        // With no saved keys, both reads return 0, so a fresh run starts at the origin with inSky
        // false.
        float x = PlayerPrefs.GetFloat("x");
        float y = PlayerPrefs.GetFloat("y");
        int sky = PlayerPrefs.GetInt("inSky");
        if(sky==1)
        {
            inSky = true;
        }
        else
        {
            inSky = false;
        }
        transform.position = new Vector3(x,y,0);
    }
    void Update()
    {
        PlayerPrefs.SetFloat("x", transform.position.x);
        PlayerPrefs.SetFloat("y", transform.position.y);
        if(inSky==true)
        {
            PlayerPrefs.SetInt("inSky",1);
        }
        else
        {
            // Only 1 means airborne; Start treats 2, or any other value, as grounded.
            PlayerPrefs.SetInt("inSky",2);
        }
         ShowUI();
         
        Vector3 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mouse.z = 0;
        Vector3 curPos = transform.position;
        curPos.z = 0;

        Collider2D collider2D = Physics2D.OverlapPoint(mouse);
        // Aiming can start only when the press lands on a collider tagged Player while the ball is
        // grounded.
        if (Input.GetMouseButtonDown(0) && collider2D != null && collider2D.CompareTag("Player")&& inSky==false)
        {
            updateBall = true;
        }

        if (updateBall)
        {

            if (line != null)
            {   
                
                line.SetPosition(0, curPos);
                line.SetPosition(1, mouse);
                
            }
            tes.canRotate = true;
        }
        //位置移动
        Vector3 dir = (curPos - mouse).normalized;

        //位置移动
        if (Input.GetMouseButtonUp(0) && updateBall)
        {
            tes.canRotate = false;
            tes.InitRotate();
            updateBall = false;
            line.SetPosition(1, curPos);
            // Example: releasing 4 units from the ball gives forceDistance 4, volume 1.0 and a
            // force of dir*800. The clamp caps the force at 5*200 = 1000. Exactly 1.5 takes the
            // first branch, giving volume 0.3.
            forceDistance = Mathf.Clamp(Vector3.Distance(mouse, curPos),0f,5f);
            if(forceDistance<=1.5)
            {
                audioSource.volume = 0.3f;
            }
            else if(forceDistance>=1.5&&forceDistance<3.5)
            {
                audioSource.volume = 0.6f;
            }
            else if(forceDistance>=3.5)
            {
                audioSource.volume = 1.0f;
            }
            audioSource.Play();
            // Leftover motion is cleared so the launch is not added to it, and gravity is restored
            // because landing on a Floor set it to 0.
            rig.velocity = Vector3.zero;
            rig.gravityScale = gravityScale;
            rig.AddForce(dir * forceDistance*200);

        }
    }
    private void ShowUI()
    {
        //显示距离信息
        currentDistance = transform.position.y - bornPoint;
        currentScore.text = ((int)currentDistance).ToString();
        if (maxDistance < currentDistance)
        {
            maxDistance = currentDistance;
            maxScroe.text = ((int)maxDistance).ToString();
        }
        //向上
        if (currentDistance >= distanceStep)
        {
            // Example: reaching height 10 with distanceStep 10 lowers gravity by 0.15 and moves
            // the band to 10–20. Only one band is crossed per frame.
            gravityScale -= 0.15f;
            lastDistanceStep = distanceStep;
            distanceStep += 10;
        }
        //向下
         if (currentDistance <lastDistanceStep)
        {
            // Falling below the lower bound undoes one step: gravity goes up by 0.15 and the band
            // shifts down by 10.
            gravityScale += 0.15f;
            distanceStep =lastDistanceStep ;
            lastDistanceStep -= 10;
        }
        //提示
        if (maxDistance >= 54 &&!isSomeAniPlay)
        {
            // Thresholds are checked from highest to lowest, so each frame only the first matching
            // hint is turned on.
            if (!textAni[6].activeSelf)
            {
                
                textAni[6].SetActive(true);
            }
        }
        else if (maxDistance >= 36 && !isSomeAniPlay)
        {
           
            textAni[5].SetActive(true);
        }
        else if (maxDistance >= 10 && !isSomeAniPlay)
        {
            textAni[2].SetActive(true);
        }
        else if (maxDistance >= 5 && !isSomeAniPlay)
        {
             textAni[1].SetActive(true);
        }
        else if (maxDistance >= 0 && !isSomeAniPlay)
        {
            textAni[0].SetActive(true);
        }
    }
    public void StartPlay()
    {
        isSomeAniPlay = true;
    }
    public void ClosePlay()
    {
        isSomeAniPlay = false;
    }
    private void OnCollisionEnter2D(Collision2D collision)//进入地面
    {
        // Touching anything not tagged Hulue counts as grounded, even if it is not a Floor.
        if(!collision.gameObject.CompareTag("Hulue"))
        {
            inSky = false;
        }
        
        if (collision.gameObject.CompareTag("Floor"))
        {
            // The hit counts as a landing only if the contact is more than 0.1 below the ball's
            // centre. The ball is then stopped and parented to the floor, so it moves with that
            // floor.
            if (collision.contacts[0].point.y < transform.position.y-0.1)
            {
             
                rig.velocity = Vector2.zero;
                rig.gravityScale = 0;
                
                transform.SetParent(collision.transform);
            }

        }
       
    }


    private void OnCollisionExit2D(Collision2D collision)//退出地面
    {
        if (collision.gameObject.CompareTag("Floor"))
        {
            inSky = true;
            rig.gravityScale = gravityScale;
            if (transform.parent!=null)
            {
                // This detaches every child of that floor, not only the ball.
                transform.parent.DetachChildren();
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
      
        if(collision.name=="Uinotice")
        {
            // Best heights from 15 up to, but not including, 50 show hint 3; heights of 50 or more
            // show hint 4.
            if(maxDistance>=15&&maxDistance<50&&!isSomeAniPlay)
            {
             
                textAni[3].SetActive(true);
               
            }
            if(maxDistance>=50&&!isSomeAniPlay)
            {
                textAni[4].SetActive(true);
            }
        }
        if(collision.name=="Success")
        {
            exitUI.SetActive(true);
            
        }
    }
    public void PlayAgain()
    {
        // Clearing the saved position and flag makes the reloaded scene start from the origin.
        PlayerPrefs.DeleteAll();
         SceneManager.LoadScene(1);
    }

  

}
