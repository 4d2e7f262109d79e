using UnityEngine;

public class CameraController : MonoBehaviour
{
	float speedV = 5f;
	float pitch;

	void Update ()
	{
		if (Time.timeScale > 0) 
		{
			// Only the pitch is driven here, and the existing y and z angles are kept, so turning
			// in yaw must be handled elsewhere.
			pitch -= speedV*Input.GetAxis ("Mouse Y");
			// The accumulated pitch is kept in the range -60 to 90 degrees before it is applied,
			// so it never builds past the limits.
			pitch = Mathf.Clamp (pitch, -60f, 90f);
			transform.eulerAngles = new Vector3(pitch, transform.eulerAngles.y, transform.eulerAngles.z);
			// clamp camera movement to limit how high and low you can look using pitch in a clamp
			// only happens when not paused, because paused uses a Time.timescale stop and the second you hit slow would cause a view snapping issue
		}
	}
}
