/*
 * Keeps the camera at a fixed offset from the Player-tagged object, captured in Awake from their
 * starting positions.
 */
using UnityEngine;

public class PlayerCamera : MonoBehaviour
{
    private Transform  player;
    
    //偏移量
    private Vector3 offset;
    
    void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        offset = transform.position - player.position;
    }
    
    //每帧更新  
    void Update()
    {
        
      transform.position = offset+ player.position;  

    }
}
