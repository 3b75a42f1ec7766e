// Plain stand-in of the Unity engine: objects, game objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		static int lastId;
		int id = ++lastId;
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }
		public int GetInstanceID() { return id; }

		internal Object Copy()
		{
			Object o = (Object)MemberwiseClone();
			o.id = ++lastId;
			return o;
		}

		// A destroyed object equals null and tests false, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		/// <summary>
		/// Compares references only, unlike Unity, whose Equals also counts a destroyed object as
		/// equal to null.
		/// </summary>
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return id; }
		/// <summary>
		/// Gives the bare name, unlike Unity, which adds the type in brackets after it.
		/// </summary>
		public override string ToString() { return name; }

		public static void Destroy(Object o) { Engine.doomed.Add(o); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Instantiate(original, position, rotation); }

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject g in Engine.objects.ToArray())
				if (g.activeInHierarchy) found.AddRange(g.components.Where(type.IsInstanceOfType));
			Array result = Array.CreateInstance(type, found.Count);
			Array.Copy(found.ToArray(), result, found.Count);
			return (Object[])result;
		}
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name = "New Game Object", params Type[] types)
		{
			this.name = name;
			Attach(types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
			foreach (Type t in types.Where(t => t != typeof(RectTransform))) AddComponent(t);
			Engine.objects.Add(this);
		}

		internal void Attach(Component c) { c.owner = this; components.Add(c); }
		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Only sets the flag, unlike Unity, which also calls OnEnable or OnDisable on the
		/// components.
		/// </summary>
		public void SetActive(bool value) { active = value; }
		public bool CompareTag(string t) { return tag == t; }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			Attach(c);
			if (!Engine.building) Engine.AwakeAll(new[] { this });
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		// Self first, then the children depth first; inactive objects are skipped, as in Unity.
		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach (Transform child in transform.children.ToArray())
				foreach (GameObject g in child.gameObject.Tree()) yield return g;
		}
		public T[] GetComponentsInChildren<T>() { return Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

		public void SendMessage(string message, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
				received |= Engine.Call(b, message, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + message + " has no receiver!");
		}
		public void SendMessage(string message, SendMessageOptions options) { SendMessage(message, null, options); }

		static IEnumerable<GameObject> Active() { return Engine.objects.ToArray().Where(g => g.activeInHierarchy); }
		/// <summary>
		/// Matches the whole name only, unlike Unity, which reads a name that contains '/' as a
		/// path down the hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return Active().FirstOrDefault(g => g.name == name); }
		/// <summary>
		/// A tag that is not defined gives an empty array, or null from FindGameObjectWithTag,
		/// unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Active().Where(g => g.tag == tag).ToArray(); }
		public static GameObject FindGameObjectWithTag(string tag) { return Active().FirstOrDefault(g => g.tag == tag); }
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
	}

	public class Component : Object
	{
		internal GameObject owner;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public bool CompareTag(string t) { return owner.CompareTag(t); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
		public void SendMessage(string message, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { owner.SendMessage(message, value, options); }
		public void SendMessage(string message, SendMessageOptions options) { owner.SendMessage(message, null, options); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public static void print(object message) { Debug.Log(message); }
		public void StartCoroutine(string methodName)
		{
			IEnumerator routine = Engine.Invoke(this, methodName) as IEnumerator;
			if (routine != null) Engine.StartCoroutine(this, methodName, routine);
		}
		public void StopCoroutine(string methodName) { Engine.coroutines.RemoveAll(c => c.owner == this && c.name == methodName); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		// Setting the parent keeps the world pose.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}
		public Transform root { get { return parent == null ? this : parent.root; } }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}
		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }

		public void Translate(Vector3 v) { position += rotation * v; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 euler) { localRotation = localRotation * Quaternion.Euler(euler); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void LookAt(Vector3 point) { rotation = Quaternion.LookRotation(point - position, Vector3.up); }

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
				if ((t = t.children.FirstOrDefault(c => c.name == part)) == null) return null;
			return t;
		}
	}

	public class RectTransform : Transform { }
}
