using UnityEngine;

public class Line : MonoBehaviour
{

	private Vector3 m_VecMouse = new Vector3( 0.0f, 0.0f, 0.0f );
	// Start is called before the first frame update
	void Start()
	{
		
	}

	// Update is called once per frame
	void Update()
	{
		Vector3 screenPoint = Camera.main.WorldToScreenPoint(transform.position);
		m_VecMouse.x = Input.mousePosition.x;
		m_VecMouse.y = Input.mousePosition.y;
		// Keeps the object's current depth from the camera, so it follows the mouse in its own
		// plane.
		m_VecMouse.z = screenPoint.z;
		transform.position = Camera.main.ScreenToWorldPoint(m_VecMouse);
	}
}
