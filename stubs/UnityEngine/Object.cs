// A plain stand-in for the Unity engine: objects, components, transforms, resources and scenes.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>False for null and for an object destroyed at the end of an earlier frame.</summary>
		public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Copy((GameObject)original, null, new Dictionary<Object, Object>());
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (GameObject go in copy.GetComponentsInChildren<Transform>().Select(t => t.gameObject))
				Engine.Wake(go);
			return copy;
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Instantiate((Object)original, position, rotation);
		}

		/// <summary>A copy with its children and components, their fields copied; fields that point into the
		/// original point into the copy.</summary>
		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name) { tag = original.tag };
			copy.SetActive(original.activeSelf);
			copy.transform.localScale = original.transform.localScale;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component component in original.components.Skip(1))
			{
				// Arrays and lists in fields stay shared with the original, unlike Unity, which
				// copies serialized ones.
				Component clone = component.Clone();
				clone.gameObject = copy;
				if (clone is MonoBehaviour behaviour)
					behaviour.awoken = behaviour.started = false;
				copy.components.Add(clone);
				map[component] = clone;
			}
			foreach (Transform child in original.transform.children)
				Copy(child.gameObject, copy.transform, map);
			if (parent == null)
				foreach (MonoBehaviour behaviour in copy.GetComponentsInChildren<MonoBehaviour>())
					for (System.Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
						foreach (var field in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
							if (field.GetValue(behaviour) is Object value && map.TryGetValue(value, out Object mapped))
								field.SetValue(behaviour, mapped);
			return copy;
		}

		/// <summary>Destroys a GameObject and its children at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			// Only a GameObject is queued; a component passed here is ignored, unlike Unity, which
			// removes that component.
			if (obj is GameObject go)
				Engine.doomed.Add(go);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return Engine.Shown().Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform { get; }
		internal List<Component> components = new List<Component>();
		bool active = true;

		/// <summary>A new object enters the loaded scene; the host hands prefabs to Resources.Register.</summary>
		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) { active = value; }
		public bool CompareTag(string tag) => this.tag == tag;

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
		/// <summary>
		/// Inactive children are included, unlike Unity's default, which leaves them out.
		/// </summary>
		public T[] GetComponentsInChildren<T>() => components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

		/// <summary>
		/// An undefined tag gives an empty array here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Shown().Where(go => go.CompareTag(tag)).ToArray();
		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		internal Component Clone() => (Component)MemberwiseClone();
		public bool CompareTag(string tag) => gameObject.CompareTag(tag);
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string methodName, float time) => Engine.Schedule(this, null, methodName, time);
		public void StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public void StartCoroutine(string methodName, object value) => Engine.Step(this, (System.Collections.IEnumerator)Engine.Call(this, methodName, value));
		public static void print(object message) => Engine.Log("print: " + message);
	}

	/// <summary>Where an object is and how it is turned; a child follows its parent's position and rotation.</summary>
	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Vector3 position
		{
			// Parent scale is left out of a child's world position, unlike Unity.
			get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
			set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
		}

		public Quaternion rotation
		{
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 forward { get => rotation * new Vector3(0f, 0f, 1f); set => rotation = Quaternion.LookRotation(value, Vector3.up); }

		/// <summary>Setting it keeps the world position and rotation.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 oldPosition = position;
				Quaternion oldRotation = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = oldPosition;
				rotation = oldRotation;
			}
		}

		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
		public void LookAt(Vector3 worldPosition, Vector3 worldUp) => rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class ExecuteInEditMode : System.Attribute { }

	public static class Debug
	{
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
	}

	/// <summary>The assets that the host registered under their paths, the case of a path ignored.</summary>
	public static class Resources
	{
		static Dictionary<string, Object> assets = new Dictionary<string, Object>(System.StringComparer.OrdinalIgnoreCase);

		/// <summary>For the host: holds an asset; a GameObject leaves the scene and becomes a prefab.</summary>
		public static void Register(string path, Object asset)
		{
			if (asset is GameObject prefab)
				foreach (Transform t in prefab.GetComponentsInChildren<Transform>())
					Engine.objects.Remove(t.gameObject);
			assets[path] = asset;
		}

		public static Object Load(string path) => assets.TryGetValue(path, out Object asset) ? asset : null;
		public static T Load<T>(string path) where T : Object => Load(path) as T;
		public static Object[] LoadAll(string path) => assets.Where(a => a.Key.StartsWith(path + "/", System.StringComparison.OrdinalIgnoreCase)).Select(a => a.Value).ToArray();
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		/// <summary>Loads at the end of the frame.</summary>
		public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
		public static Scene GetActiveScene() => new Scene { name = Engine.sceneName };
	}
}
