// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.Events): a plain host
// with only the members that the game scripts call, so they build and run without Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken;
	}

	public class GameObject : Object
	{
		List<Component> components = new List<Component>();
		public Transform transform;
		public bool activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			// Every object gets a RectTransform here, while Unity gives a plain Transform to
			// objects that are not UI.
			transform = new RectTransform();
			Attach(transform);
		}

		void Attach(Component component)
		{
			component.gameObject = this;
			component.name = name;
			components.Add(component);
		}

		/// <summary>
		/// Wakes the new component at once on an active object, as Unity does.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			Attach(component);
			if (activeSelf)
				Wake(component);
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (Component component in components)
			{
				if (component is T found)
					return found;
			}
			return default(T);
		}

		/// <summary>
		/// The first activation wakes every component that has not woken yet.
		/// </summary>
		public void SetActive(bool value)
		{
			activeSelf = value;
			if (value)
			{
				// Only this object's own components are woken and parent activity is never
				// checked, so a child's components wake when added even under an inactive parent;
				// Unity delays that until the parent activates.
				foreach (Component component in components.ToArray())
					Wake(component);
			}
		}

		static void Wake(Component component)
		{
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour == null || behaviour.awoken)
				return;
			behaviour.awoken = true;
			Call(behaviour, "Awake");
			// Start runs right after Awake here, while Unity waits until just before the object's
			// first frame update.
			Call(behaviour, "Start");
		}

		// Calls the message declared by the most-derived class, public or private.
		static void Call(MonoBehaviour behaviour, string message)
		{
			for (Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public
					| BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
				if (method != null)
				{
					method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
					return;
				}
			}
		}
	}

	public class Transform : Component
	{
		List<Transform> children = new List<Transform>();
		public Vector3 localPosition;

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void SetParent(Transform parent)
		{
			parent.children.Add(this);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	/// <summary>
	/// Kept in a file next to the program, so saved values survive a restart.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, int>();
					if (File.Exists(file))
					{
						foreach (string line in File.ReadAllLines(file))
						{
							int split = line.LastIndexOf('=');
							values[line.Substring(0, split)] = int.Parse(line.Substring(split + 1));
						}
					}
				}
				return values;
			}
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			int value;
			Values.TryGetValue(key, out value);
			return value;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in values)
				lines.Add(pair.Key + "=" + pair.Value);
			// The file is rewritten on each SetInt, while Unity writes saved values to disk on
			// quit or on PlayerPrefs.Save.
			File.WriteAllLines(file, lines);
		}

		public static void DeleteAll()
		{
			values = new Dictionary<string, int>();
			File.Delete(file);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	public static class Mathf
	{
		public const float Epsilon = float.Epsilon;
	}

	public static class Resources
	{
		/// <summary>
		/// A TextAsset is read from Resources/path.csv next to the program; any other asset is a
		/// blank placeholder named by the path.
		/// </summary>
		public static T Load<T>(string path) where T : Object, new()
		{
			if (typeof(T) != typeof(TextAsset))
				return new T { name = path };
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".csv");
			if (!File.Exists(file))
				return null;
			return new TextAsset { name = path, text = File.ReadAllText(file) } as T;
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class AudioSource : MonoBehaviour
	{
		public void PlayOneShot(AudioClip clip)
		{
			Debug.Log("sound: " + clip.name);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
	}

	public class Button : MonoBehaviour
	{
		public UnityEngine.Events.UnityEvent onClick = new UnityEngine.Events.UnityEvent();
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			listeners.Add(call);
		}

		public void RemoveAllListeners()
		{
			listeners.Clear();
		}

		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray())
				call();
		}
	}
}
