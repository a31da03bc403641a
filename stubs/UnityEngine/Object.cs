// Stand-in for the engine's object model: plain, it keeps the scene's objects and components in
// memory and renders nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject gameObject in GameObject.ms_objects)
			{
				foreach (Component component in gameObject.m_components)
				{
					if (type.IsInstanceOfType(component))
					{
						return component;
					}
				}
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public Renderer renderer { get { return gameObject.GetComponent<Renderer>(); } }

		public AudioSource audio { get { return gameObject.audio; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool m_started;
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> ms_objects = new List<GameObject>();
		internal readonly List<Component> m_components = new List<Component>();

		public string tag;
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			ms_objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		/// <summary>
		/// Adds the component and calls its Awake at once, as the engine does.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			m_components.Add(component);
			Frame.SendMessage(component, "Awake");
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in m_components)
			{
				if (component is T)
				{
					return (T)component;
				}
			}
			return null;
		}

		public static GameObject Find(string name)
		{
			return ms_objects.Find(gameObject => gameObject.name == name);
		}

		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws
		/// for a tag missing from its tag manager.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return ms_objects.FindAll(gameObject => gameObject.tag == tag).ToArray();
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
	}

	public class Renderer : Component
	{
		public Material[] materials;
	}

	public class Material : Object
	{
		readonly Dictionary<string, float> m_floats = new Dictionary<string, float>();
		readonly Dictionary<string, Vector4> m_vectors = new Dictionary<string, Vector4>();

		public void SetFloat(string propertyName, float value)
		{
			m_floats[propertyName] = value;
		}

		/// <summary>
		/// A property never set throws KeyNotFoundException in this stub, while a Unity material
		/// falls back on its shader's value.
		/// </summary>
		public float GetFloat(string propertyName)
		{
			return m_floats[propertyName];
		}

		public void SetVector(string propertyName, Vector4 value)
		{
			m_vectors[propertyName] = value;
		}

		public Vector4 GetVector(string propertyName)
		{
			return m_vectors[propertyName];
		}
	}
}
