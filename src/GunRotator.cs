using UnityEngine;

public class GunRotator : MonoBehaviour
{
	public bool isRotation;

	// Use this for initialization
	void Start ()
	{
		isRotation = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Only the first finger drags, and only its horizontal motion turns the gun.
		if (Input.touchCount > 0) {
			if (Input.GetTouch (0).phase == TouchPhase.Moved) {
				// Any drag clears isRotation; GunSelection sets it again when the gun changes.
				isRotation = false;
				float rotX = Input.GetTouch (0).deltaPosition.x;



				// For example a 10 pixel drag to the right turns the gun 15 degrees to the left
				// about the world Y axis.
				transform.Rotate (0, -1.5f * rotX, 0, Space.World);
			
			}
		}
		// Until a drag, the gun turns slowly by itself, 30 degrees a second.
		if (isRotation) {
			transform.Rotate (0, 30 * Time.deltaTime, 0, Space.World);
		}
	}
}
