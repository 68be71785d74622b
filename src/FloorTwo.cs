/*
 * Slides the platform back and forth within 3 units of its starting x.
 */
using UnityEngine;

public class FloorTwo : MonoBehaviour
{
    //移动速度
    public float speed;

    private float spd;

    //出生点
    private float initPos;

    //开始设置值
    void Start()
    {
        spd = speed;
        initPos = transform.position.x;
    }

    //每帧更新
    void Update()
    {
        // Checked before moving, so it overshoots by at most one frame's step.
        if (transform.position.x < initPos -3)
        {
            spd = speed;
        }

        if (transform.position.x > initPos +3)
        {
            spd = -speed;
        }
        transform.Translate(new Vector2(spd * Time.deltaTime, 0));
    }
}
