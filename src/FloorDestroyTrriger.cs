/*
 * Destroys every object that enters this object's trigger, logging its name first.
 */
using UnityEngine;


public class FloorDestroyTrriger : MonoBehaviour
{ 
    private GameObject lastObj;
    //当脚本所在的 GameObject和其他的GameObject碰撞的时候
    private void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log(other.name);
        lastObj = other.gameObject;
        Destroy(other.gameObject);
    }
    
}
