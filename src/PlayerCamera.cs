using UnityEngine;

public class PlayerCamera : MonoBehaviour
{
    private Transform  player;
    
    //偏移量
    private Vector3 offsetStation;
    
    void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        // The offset comes from where the camera and ball are placed in the scene at load.
        offsetStation = transform.position - player.position;
    }
    
    //每帧更新  
    void Update()
    {
        
      transform.position = offsetStation+ player.position;  

    }
}
