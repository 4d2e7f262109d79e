// A plain stand-in for the Unity engine: input, time, the screen, sound, particles and sprites, with no renderer and no audio.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { F, M, Escape, Mouse4 }

	public enum CursorLockMode { None, Locked }

	/// <summary>The input held for the frame, set by the host.</summary>
	public static class Input
	{
		static HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();
		static HashSet<string> buttons = new HashSet<string>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition;

		/// <summary>For the host: the input held from the next frame on; its keys count as pressed anew.</summary>
		public static void Hold(IEnumerable<KeyCode> heldKeys, IEnumerable<string> heldButtons, Dictionary<string, float> heldAxes)
		{
			keys = new HashSet<KeyCode>(heldKeys);
			lastKeys.Clear();
			buttons = new HashSet<string>(heldButtons);
			axes = new Dictionary<string, float>(heldAxes);
		}

		internal static void EndFrame() { lastKeys = new HashSet<KeyCode>(keys); }

		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !lastKeys.Contains(key);
		public static bool GetButton(string buttonName) => buttons.Contains(buttonName);
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float time => Engine.time;
		public static float deltaTime => Engine.FrameTime * timeScale;
		public static float unscaledDeltaTime => Engine.FrameTime;
	}

	public static class Cursor
	{
		public static CursorLockMode lockState;
		public static bool visible = true;
	}

	public static class Application
	{
		/// <summary>The host stops after this frame.</summary>
		public static void Quit()
		{
			Engine.quit = true;
			Engine.Log("quit");
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>The active camera on an object tagged MainCamera.</summary>
		public static Camera main => Engine.Shown().Where(go => go.CompareTag("MainCamera")).Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		/// <summary>The cursor is locked at the centre of the screen, so the ray runs along the camera's forward.</summary>
		public Ray ScreenPointToRay(Vector3 pos) => new Ray(transform.position, transform.forward);
	}

	public class Animator : Behaviour
	{
		/// <summary>Told to the host, which shows it.</summary>
		public void SetTrigger(string name) => Engine.Log("animator " + gameObject.name + ": " + name);
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1f;
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		/// <summary>There is no audio: a one-shot leaves nothing behind.</summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class ParticleSystem : Component
	{
		bool emitting;
		public bool isPlaying { get; private set; }

		/// <summary>A copy of the module still writes through to its system.</summary>
		public struct EmissionModule
		{
			ParticleSystem system;

			internal EmissionModule(ParticleSystem system) { this.system = system; }

			public bool enabled { get => system.emitting; set => system.emitting = value; }
		}

		public EmissionModule emission => new EmissionModule(this);

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Sprite : Object { }

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Image : Behaviour
	{
		public Color color = Color.white;
	}

	public class Button : Behaviour
	{
		/// <summary>The handler that the host wires to the click.</summary>
		public System.Action onClick;
	}
}
