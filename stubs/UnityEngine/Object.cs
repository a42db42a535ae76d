// Stands in for the Unity engine: objects, their components and the scene that holds them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool Destroyed;

		internal virtual bool Alive => !Destroyed;

		//a destroyed object, like null, tests false
		public static implicit operator bool (Object obj) => obj is not null && obj.Alive;

		//the object goes at the end of the frame, or once t seconds of game time have passed
		public static void Destroy (Object obj, float t = 0f) => Application.Doomed.Add((obj, Time.time + t));

		//a copy of the prefab, active or not as it is, with its components and children, put into the scene
		public static GameObject Instantiate (GameObject original)
		{
			GameObject clone = original.Copy(null);
			clone.name += "(Clone)";
			Application.Awaken();
			return clone;
		}

		//the active objects of the scene, and their components, of the type asked for
		public static T[] FindObjectsOfType<T> () where T : Object =>
			GameObject.SceneObjects.Where(obj => obj && obj.activeInHierarchy).SelectMany(obj => obj.components.Prepend<Object>(obj)).OfType<T>().ToArray();
	}

	public sealed class GameObject : Object
	{
		internal static List<GameObject> SceneObjects = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			SceneObjects.Add(this);
		}

		internal override bool Alive => !Destroyed && (transform.parent == null || transform.parent.gameObject);

		/// <summary>
		/// Only sets the flag; Unity also sends OnEnable or OnDisable, which this stub never does.
		/// </summary>
		public void SetActive (bool value) => activeSelf = value;

		/// <summary>
		/// Awake waits here for the next Application.Awaken, while Unity sends it at once when the
		/// object is active.
		/// </summary>
		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T> () where T : Component => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// Searches inactive children too, unlike Unity's default, which skips components on
		/// inactive objects.
		/// </summary>
		public T GetComponentInChildren<T> () where T : Component =>
			GetComponent<T>() ?? transform.children.Select(child => child.gameObject.GetComponentInChildren<T>()).FirstOrDefault(found => found != null);

		public static GameObject Find (string name) => FindObjectsOfType<GameObject>().FirstOrDefault(obj => obj.name == name);

		public static GameObject FindGameObjectWithTag (string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

		public static GameObject[] FindGameObjectsWithTag (string tag) => FindObjectsOfType<GameObject>().Where(obj => obj.tag == tag).ToArray();

		internal GameObject Copy (Transform parent)
		{
			GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			if (parent)
			{
				copy.transform.parent = parent;
			}
			foreach (Component component in components.Skip(1))		//the first is the transform, made anew
			{
				Component clone = component.Clone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			foreach (Transform child in transform.children)
			{
				child.gameObject.Copy(copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;

		internal override bool Alive => gameObject;

		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T>();

		internal Component Clone () => (Component)MemberwiseClone();
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		private Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			// A null parent throws here and the old parent keeps the child in its list, while
			// Unity allows null and moves the child.
			set { parentTransform = value; value.children.Add(this); }
		}

		public Transform FindChild (string name) => children.Find(child => child.gameObject.name == name);
	}

	public class RectTransform : Transform { }

	public class Behaviour : Component
	{
		public bool enabled = true;
		public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool Awoken, Started;

		public void StartCoroutine (IEnumerator routine) => Application.StartCoroutine(this, routine);
	}

	public class AudioSource : Behaviour { }

	public class Animator : Behaviour
	{
		public void Play (string stateName) => Debug.Log(gameObject.name + " plays " + stateName);
	}
}
