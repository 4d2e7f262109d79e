using UnityEngine;
using UnityEngine.UI;


public class FPSCounter : MonoBehaviour {
	private int avgFrameRate;
	public Text display_Text;

	public void Update () {
		float current = 0;
		// This is the rate of the last frame only, not an average, and unscaled time keeps it
		// correct while paused.
		current = (int)(1f / Time.unscaledDeltaTime);
		avgFrameRate = (int)current;
		display_Text.text = avgFrameRate.ToString () + " FPS";
	}
}
