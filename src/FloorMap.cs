/*
 * Keeps a column of platforms growing above the player. Start stacks maxFloorNum random platforms
 * 2.5 units apart above topFloor; Update adds 20 more whenever the highest is under 10.2 units
 * above the player. topFloor is reassigned to each new platform, so placement chains from it.
 */
using UnityEngine;

public class FloorMap : MonoBehaviour
{

    public GameObject[] floorPerfab;

    public int maxFloorNum = 20;

    public GameObject topFloor;

    private GameObject currentObj;

    //角色的位置
    private Transform player;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        //设置开始的地图
        for (int i = 0; i < maxFloorNum; i++)
        {
            // Values 4 to 9 pick floorPerfab[0], 0 to 1 floorPerfab[1] and 2 to 3 floorPerfab[2].
            int current = Random.Range(0, 10);
            if (current > 3)
            {
                currentObj = floorPerfab[0];
            }
            else if (current < 2)
            {
                currentObj = floorPerfab[1];
            }
            else
            {
                currentObj = floorPerfab[2];
            }
          
            GameObject go = Instantiate(currentObj);
            go.transform.position = new Vector3(
                Random.Range(-2.47f, 2.49f), 
                topFloor.transform.position.y + 2.5f, 
                0f);
            // Moving the reference up makes the next platform sit 2.5 units higher.
            topFloor = go;
        }
    }


    void UpdateFloor()
    {
        
    }
    // Update is called once per frame
    void Update()
    {
        float dis = topFloor.transform.position.y - player.position.y;
        // Example: topFloor at y 30 and player at y 20.5 give 9.5, so platforms are added at 32.5
        // up to 80.
        if (dis < 10.20)
        {
            int current = Random.Range(0, 10);
            if (current > 3)
            {
                currentObj = floorPerfab[0];
            }
            else if (current < 2)
            {
                currentObj = floorPerfab[1];
            }
            else
            {
                currentObj = floorPerfab[2];
            }

            // The prefab is chosen once above, so all 20 platforms in this batch share one type.
            for (int i = 0; i < 20; i++)
            {
                GameObject go = Instantiate(currentObj);
                go.transform.position = new Vector3(Random.Range(-2.31f
                        , 2.31f), 
                    topFloor.transform.position.y + 2.5f, 
                    0f);
                topFloor = go;
            }

        }
    }
}
