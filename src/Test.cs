using UnityEngine;

public class Test : MonoBehaviour
{
    public bool canRotate=false;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(canRotate)
        {
            if (Input.GetMouseButton(0))
            {
                // Horizontal mouse motion spins around the up axis at 50 degrees per second per
                // unit of axis input.
                transform.Rotate(Vector3.up, -Time.deltaTime * 50 * Input.GetAxis("Mouse X"));
                transform.Rotate(Vector3.right, Time.deltaTime * 65 * Input.GetAxis("Mouse Y"));
            }

            
        }
        
    }
    public void InitRotate()
    {
        // Resets to the identity rotation, undoing any spin built up while aiming.
        this.transform.localRotation = Quaternion.Euler(Vector3.zero);
    }
}
