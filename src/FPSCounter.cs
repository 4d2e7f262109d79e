/*
 * Shows the frame rate each frame as the inverse of the unscaled frame time.
 */
using UnityEngine;
using UnityEngine.UI;


public class FPSCounter : MonoBehaviour {
	private int frameRate;
	public Text display_Text;

	public void Update () {
		frameRate = (int)(1f / Time.unscaledDeltaTime);
		display_Text.text = frameRate.ToString () + " FPS";
	}
}
