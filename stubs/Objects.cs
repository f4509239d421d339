// Stand-in for the Unity engine (UnityEngine): objects, components and the transform hierarchy.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[System.AttributeUsage(System.AttributeTargets.Field)]
	public class SerializeFieldAttribute : System.Attribute { }

#pragma warning disable 660, 661
	public class Object
	{
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static void Destroy(Object obj) => Engine.toDestroy.Add(obj);

		public static T[] FindObjectsOfType<T>() where T : Object =>
			Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();

		// Copies the hierarchy; fields that point into the original point to the copy's counterpart.
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent = null)
		{
			var map = new Dictionary<Object, Object>();
			var copy = Copy(original, map);
			foreach (var component in map.Values.OfType<Component>())
				for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
					foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (field.GetValue(component) is Object value && map.TryGetValue(value, out var counterpart))
							field.SetValue(component, counterpart);
			copy.transform.parent = parent;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (copy.activeInHierarchy)
				foreach (var behaviour in copy.transform.GetComponentsInChildren<MonoBehaviour>())
					Engine.Awake(behaviour);
			return copy;
		}

		static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
		{
			var copy = (GameObject)original.MemberwiseClone();
			// Every copied object gets "(Clone)" appended, children included. Unity renames only
			// the root of an instantiated hierarchy.
			copy.name = original.name + "(Clone)";
			copy.components = original.components.Select(c => (Component)((Object)c).MemberwiseClone()).ToList();
			for (int i = 0; i < copy.components.Count; i++)
			{
				map[original.components[i]] = copy.components[i];
				copy.components[i].gameObject = copy;
				if (copy.components[i] is MonoBehaviour behaviour)
					behaviour.awoken = behaviour.started = false;
			}
			map[original] = copy;
			copy.transform = (Transform)map[original.transform];
			copy.transform.children = new List<Transform>();
			Engine.objects.Add(copy);
			foreach (var child in original.transform.children)
				Copy(child.gameObject, map).transform.parent = copy.transform;
			return copy;
		}
	}
#pragma warning restore 660, 661

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public string tag = "Untagged";
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only the flag changes here. Unity's SetActive also runs Awake and OnEnable on the
		/// behaviours that the change activates.
		/// </summary>
		public void SetActive(bool value) => active = value;

		// A RectTransform takes the place of the object's Transform.
		public T AddComponent<T>() where T : Component, new()
		{
			// No Awake runs here. In Unity, adding a MonoBehaviour to an active object calls its
			// Awake at once.
			var component = new T { gameObject = this };
			if (component is Transform t)
			{
				components.Remove(transform);
				transform = t;
			}
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;

		public bool CompareTag(string tag) => gameObject.tag == tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		// The object itself first, then its children depth first; inactive objects are skipped.
		public T[] GetComponentsInChildren<T>()
		{
			var found = new List<T>();
			Collect(transform, found);
			return found.ToArray();
		}

		static void Collect<T>(Transform t, List<T> found)
		{
			if (!t.gameObject.activeInHierarchy)
				return;
			found.AddRange(t.gameObject.components.OfType<T>());
			foreach (var child in t.children)
				Collect(child, found);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		// Setting the parent keeps the local position and rotation.
		public Transform parent
		{
			get => parentTransform;
			// Unity's parent setter instead keeps the world position and rotation and recomputes
			// the local ones.
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 eulerAngles
		{
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value.x, value.y, value.z);
		}

		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;

		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
	}

	public class RectTransform : Transform
	{
		public Rect rect;
	}
}
