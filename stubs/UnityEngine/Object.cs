// Stand-in for the Unity engine, not the engine itself: objects, components and the transform
// hierarchy, plain, with only what the game's scripts call. Positions are world positions: a child
// does not move with its parent.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// A destroyed object counts as missing, as in Unity.
		public static implicit operator bool (Object o) { return o != null && !o.destroyed; }

		// Destroyed at the end of the frame.
		public static void Destroy (Object o) { Host.destroyQueue.Add(o); }
		public static void DestroyObject (Object o) { Destroy(o); }

		public static void DontDestroyOnLoad (Object o) { ((GameObject)o).kept = true; }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool kept;

		public GameObject (string name)
		{
			this.name = name;
			Host.objects.Add(this);
			if (Host.building)
				Host.built.Add(this);
			AddComponent<Transform>();
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Host.components.Add(c);
			// A scene's objects wake only once the scene is built, so that its fields are set first.
			MonoBehaviour b = c as MonoBehaviour;
			if (!Host.building && activeSelf && b != null)
				Host.Wake(b);
			return c;
		}

		public Component GetComponent (Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			return null;
		}

		public T GetComponent<T> () where T : Component { return (T)GetComponent(typeof(T)); }

		// Only this object, as in Unity 3; its children keep their own state.
		public bool active {
			get { return activeSelf; }
			set {
				if (activeSelf == value)
					return;
				activeSelf = value;
				if (Host.building && Host.built.Contains(this))
					return;
				foreach (Component c in components.ToArray()) {
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null)
						continue;
					if (value)
						Host.Wake(b);
					else if (b.on) {
						b.on = false;
						Host.Send(b, "OnDisable");
					}
				}
			}
		}

		public void SetActiveRecursively (bool state)
		{
			active = state;
			foreach (Transform child in transform)
				child.gameObject.SetActiveRecursively(state);
		}

		public bool CompareTag (string t) { return tag == t; }

		public Transform transform { get { return (Transform)components[0]; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public ConstantForce constantForce { get { return GetComponent<ConstantForce>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		// "/name" looks among the root objects only; like Unity, inactive objects are not found.
		public static GameObject Find (string name)
		{
			bool root = name.StartsWith("/");
			if (root)
				name = name.Substring(1);
			foreach (GameObject go in Host.objects)
				if (go.name == name && go.activeSelf && !go.destroyed && (!root || go.transform.parent == null))
					return go;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Animation animation { get { return gameObject.animation; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }

		public Component GetComponent (Type type) { return gameObject.GetComponent(type); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, on, started;

		public void StartCoroutine (IEnumerator routine) { Host.StartCoroutine(this, routine); }
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		// No hierarchy maths: the local rotation is the rotation.
		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public void Rotate (Vector3 eulerAngles) { rotation = rotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z); }

		public IEnumerator GetEnumerator () { return children.ToArray().GetEnumerator(); }
	}
}
