// Plain stand-in of the Unity engine: the frame loop, messages, coroutines, Instantiate and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Coroutine { public MonoBehaviour owner; public string name; public IEnumerator routine; public int frame; public double until; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static bool building;
		internal static object levelToLoad;
		public static bool quit;
		static int frameCount;

		// Moves an object and its children out of the scene, where Unity keeps its assets.
		public static GameObject Prefab(GameObject g)
		{
			foreach (GameObject child in g.Tree()) objects.Remove(child);
			return g;
		}

		static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return methods[key] = m;
		}

		// Calls a message where the script defines it; what it throws is logged, as in Unity.
		internal static object Invoke(MonoBehaviour b, string name, object value = null)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null) return null;
			try { return m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return null;
		}
		internal static bool Call(MonoBehaviour b, string name, object value = null)
		{
			if (Method(b.GetType(), name) == null) return false;
			Invoke(b, name, value);
			return true;
		}

		static IEnumerable<MonoBehaviour> Scripts(IEnumerable<GameObject> among)
		{
			return among.ToArray().Where(g => !g.destroyed && g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray()).Where(b => b.enabled && !b.destroyed);
		}

		internal static void AwakeAll(IEnumerable<GameObject> among)
		{
			foreach (MonoBehaviour b in Scripts(among).Where(b => !b.awoken).ToArray())
			{
				b.awoken = true;
				Call(b, "Awake");
			}
		}

		static void Starts()
		{
			foreach (MonoBehaviour b in Scripts(objects).Where(b => !b.started).ToArray())
			{
				if (!b.awoken) AwakeAll(new[] { b.gameObject });
				b.started = true;
				IEnumerator routine = Invoke(b, "Start") as IEnumerator;
				if (routine != null) StartCoroutine(b, "Start", routine);
			}
		}

		internal static void Send(string message)
		{
			foreach (MonoBehaviour b in Scripts(objects).Where(b => b.started).ToArray()) Call(b, message);
		}

		internal static void StartCoroutine(MonoBehaviour owner, string name, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, name = name, routine = routine };
			coroutines.Add(c);
			Step(c);
		}

		// Runs a coroutine to its next yield; WaitForSeconds(0) and null wait for the next frame.
		static void Step(Coroutine c)
		{
			bool more = false;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); }
			if (!more) { coroutines.Remove(c); return; }
			// Any yielded value other than WaitForSeconds waits one frame, so a yielded nested
			// coroutine is not waited for as it would be in Unity.
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.frame = frameCount;
			c.until = Time.time + (wait == null ? 0 : wait.seconds) - 1e-4;
		}

		static void Coroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!coroutines.Contains(c)) continue;
				if (c.owner == null || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
				else if (frameCount > c.frame && Time.time >= c.until) Step(c);
			}
		}

		// One frame in Unity's order.
		public static void Frame()
		{
			frameCount++;
			Time.time += Time.deltaTime;
			Starts();
			// There is exactly one FixedUpdate and one physics step per frame, unlike Unity, which
			// runs them on a fixed timestep zero or more times a frame.
			Send("FixedUpdate");
			Physics2D.Step();
			Starts();
			Send("Update");
			Coroutines();
			Send("LateUpdate");
			// Each frame's GUI events: a Layout event, then a Repaint event, which answers the host's clicks.
			foreach (EventType type in new[] { EventType.Layout, EventType.Repaint })
			{
				Event.current.type = type;
				GUI.BeginFrame();
				Send("OnGUI");
			}
			GUI.EndFrame();
			foreach (Object o in doomed.ToArray()) Remove(o);
			doomed.Clear();
			if (levelToLoad != null) LoadLevel(levelToLoad);
			Input.Reset();
		}

		/// <summary>
		/// No OnDisable or OnDestroy message is sent here, unlike Unity, which sends OnDestroy to
		/// the scripts it destroys.
		/// </summary>
		static void Remove(Object o)
		{
			GameObject g = o as GameObject;
			if (g == null)
			{
				Component c = o as Component;
				if (c != null && !(c is Transform)) { c.destroyed = true; c.gameObject.components.Remove(c); }
				return;
			}
			if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
			foreach (GameObject child in g.Tree().ToArray())
			{
				child.destroyed = true;
				child.components.ForEach(c => c.destroyed = true);
				objects.Remove(child);
			}
		}

		// Copies the object with its children, as Unity's serializer would: references inside the copy
		// point into the copy, and every serializable class field gets its own instance.
		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, map);
			foreach (Component c in map.Values.OfType<Component>().ToArray())
				for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(c, CopyValue(f.GetValue(c), map));
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			if (!building) AwakeAll(copy.Tree());
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
			copy.components.Clear();
			map[source] = copy;
			foreach (Component c in source.components)
			{
				Component k = (Component)c.Copy();
				copy.Attach(k);
				map[c] = k;
				MonoBehaviour b = k as MonoBehaviour;
				if (b != null) b.awoken = b.started = false;
			}
			copy.transform.children = new List<Transform>();
			copy.transform.parentTransform = null;
			foreach (Transform child in source.transform.children)
			{
				Transform t = CopyTree(child.gameObject, map).transform;
				t.parentTransform = copy.transform;
				copy.transform.children.Add(t);
			}
			return copy;
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			if ((object)o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Array a = v as Array;
			if (a != null)
			{
				Array b = (Array)a.Clone();
				for (int i = 0; i < b.Length; i++) b.SetValue(CopyValue(a.GetValue(i), map), i);
				return b;
			}
			if (v == null || v is string || v is Delegate || v.GetType().IsValueType || !v.GetType().IsSerializable) return v;
			object copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
			for (Type t = v.GetType(); t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(copy, CopyValue(f.GetValue(copy), map));
			return copy;
		}

		// Loads a scene at once: the old scene's objects go and the registered one is built.
		public static void LoadLevel(object nameOrIndex)
		{
			levelToLoad = null;
			KeyValuePair<string, Action> scene = nameOrIndex is int
				? SceneManager.scenes.ElementAtOrDefault((int)nameOrIndex)
				: SceneManager.scenes.FirstOrDefault(s => s.Key == (string)nameOrIndex);
			if (scene.Value == null) { Debug.LogError("Scene '" + nameOrIndex + "' couldn't be loaded."); return; }
			foreach (GameObject g in objects.ToArray()) Remove(g);
			coroutines.Clear();
			doomed.Clear();
			Physics2D.Clear();
			SceneManager.activeScene = scene.Key;
			building = true;
			try { scene.Value(); }
			finally { building = false; }
			AwakeAll(objects);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
