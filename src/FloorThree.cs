/*
 * A platform that destroys itself on its first collision of any kind.
 */
using UnityEngine;

public class FloorThree : MonoBehaviour
{
    
    void OnCollisionEnter2D(Collision2D collision)
    {
        Destroy(this.gameObject);
    }
}
