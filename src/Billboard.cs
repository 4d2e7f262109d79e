using UnityEngine;

public class Billboard : MonoBehaviour {

	// this bit of code is used to make sure that sprite objects are always facing the camera
	void LateUpdate () {
		transform.LookAt (Camera.main.transform.position, -Vector3.up);
		// The forward assignment overrides the LookAt rotation, so sprites end up parallel to the
		// camera view rather than pointed at the camera position.
		gameObject.transform.forward = Camera.main.transform.forward;
	}
}
