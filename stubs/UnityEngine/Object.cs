// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform, MonoBehaviour)
// and its frame loop. Plain: objects, hierarchy, components, messages, timers and coroutines, no rendering or physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_Destroyed;
		string m_Name;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.m_Destroyed, bNull = ReferenceEquals(b, null) || b.m_Destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !(o == null); }
		public override bool Equals(object o) { return this == o as Object; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		// As in Unity, the object goes at the end of the frame (t = 0) or t seconds later.
		public static void Destroy(Object obj, float t)
		{
			if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
			Host.s_Destroys.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.m_KeepOnLoad = true;
		}

		// Clones an object (or a script's object) with its children and scripts; returns the same kind.
		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = Host.Clone(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (Component c in map.Values.OfType<Component>()) Host.Remap(c, map);
			if (copy.activeInHierarchy) Host.Activate(copy);
			return map[original];
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			Transform t = (copy as GameObject)?.transform ?? ((Component)copy).transform;
			t.position = position;
			t.localRotation = rotation;
			return copy;
		}

		public override string ToString() { return name; }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

		public T GetComponentInChildren<T>()
		{
			if (gameObject.activeInHierarchy)
			{
				object c = gameObject.GetComponent(typeof(T));
				if (c != null) return (T)c;
			}
			foreach (Transform child in transform.m_Children)
			{
				T found = child.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default(T);
		}
	}

	/// <summary>
	/// Has no enabled flag in this stub, unlike Unity's Behaviour, so a script here is switched off
	/// only along with its object.
	/// </summary>
	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_Started;

		// Calls the named method (private ones too) after t seconds of scaled time.
		public void Invoke(string methodName, float time)
		{
			Host.s_Invokes.Add(new Host.Timer { due = Time.time + time, target = this, method = methodName });
		}

		public void CancelInvoke(string methodName) { Host.s_Invokes.RemoveAll(i => i.target == this && i.method == methodName); }

		// Runs the routine up to its first yield, then one step a frame (a yielded WWW is finished at once)
		// while the object is alive and active.
		public void StartCoroutine(IEnumerator routine)
		{
			// Returns nothing in this stub, where Unity returns a Coroutine. A yielded
			// WaitForSeconds does not hold the routine back here, because Host.RunFrame moves
			// every live routine one step each frame, while Unity waits out the seconds.
			if (routine.MoveNext()) Host.s_Coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine));
		}

		public static void print(object message) { Debug.Log(message); }

		// Calls a method by name on this script; false when the script has none.
		internal bool Message(string method, object[] args)
		{
			for (Type t = GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != method || m.GetParameters().Length != args.Length) continue;
					// A message whose method is a coroutine starts it, as the engine does.
					try { if (m.Invoke(this, args) is IEnumerator routine) StartCoroutine(routine); }
					catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
					return true;
				}
			}
			return false;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_Active = true, m_KeepOnLoad;

		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public bool activeSelf { get { return m_Active; } }
		public bool activeInHierarchy { get { return m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			m_Components.Add(transform);
			Host.s_Roots.Add(this);
		}

		public void SetActive(bool value)
		{
			if (m_Active == value) return;
			bool before = activeInHierarchy;
			m_Active = value;
			Host.Changed(this, before);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return m_Components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(string className)
		{
			Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className) ?? a.GetType("UnityEngine." + className)).First(t => t != null);
			return AddComponent(type);
		}

		public Component AddComponent(Type componentType)
		{
			var c = (Component)Activator.CreateInstance(componentType, true);
			c.gameObject = this;
			m_Components.Add(c);
			if (activeInHierarchy && c is MonoBehaviour) Host.Wake((MonoBehaviour)c);
			return c;
		}

		// Calls the named method on every script of this object, as the engine delivers messages.
		public void SendMessage(string methodName) { SendMessage(methodName, null, false); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, true); }

		void SendMessage(string methodName, object value, bool hasValue)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (MonoBehaviour b in m_Components.OfType<MonoBehaviour>().ToList())
				received |= b.Message(methodName, hasValue ? new[] { value } : new object[0]) || hasValue && b.Message(methodName, new object[0]);
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver on " + name);
		}

		// Active objects by name, or by a path of names such as "a/b/c".
		public static GameObject Find(string name)
		{
			string[] parts = name.Trim('/').Split(new[] { '/' }, 2);
			foreach (GameObject go in Host.All())
			{
				if (go.name != parts[0] || !go.activeInHierarchy) continue;
				if (parts.Length == 1) return go;
				Transform t = go.transform.Find(parts[1]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array in this stub, unlike Unity, which
			// throws.
			return Host.All().Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}
	}

	public enum Space { World, Self }

	public class Transform : Component
	{
		internal readonly List<Transform> m_Children = new List<Transform>();
		Transform m_Parent;
		/// <summary>
		/// Internal in this stub, and rotation has no setter, while Unity lets scripts set both
		/// localRotation and rotation.
		/// </summary>
		internal Quaternion localRotation = Quaternion.identity;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

		public Vector3 position
		{
			// Parent scale is left out in this stub, while Unity scales a child's local position
			// by its parents' scale when it works out the world position.
			get { return m_Parent == null ? localPosition : m_Parent.position + m_Parent.rotation * localPosition; }
			set { localPosition = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * (value - m_Parent.position); }
		}

		public Quaternion rotation { get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; } }

		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				Vector3 world = position;
				Quaternion worldRotation = rotation;
				bool before = gameObject.activeInHierarchy;
				if (m_Parent != null) m_Parent.m_Children.Remove(this); else Host.s_Roots.Remove(gameObject);
				m_Parent = value;
				if (value != null) value.m_Children.Add(this); else Host.s_Roots.Add(gameObject);
				position = world;
				localRotation = value == null ? worldRotation : Quaternion.Inverse(value.rotation) * worldRotation;
				Host.Changed(gameObject, before);
			}
		}

		// A child by name, or a path of names; inactive children are found too.
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.m_Children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		internal void Attach(Transform p) { m_Parent = p; p.m_Children.Add(this); }

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position = position + (relativeTo == Space.World ? translation : rotation * translation);
		}

		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
	}

	// Drives the stand-in engine: the host (the example or a test) runs frames and resets the scene.
	public static class Host
	{
		internal class Timer { public float due; public MonoBehaviour target; public string method; }

		internal static readonly List<GameObject> s_Roots = new List<GameObject>();
		internal static readonly List<Timer> s_Invokes = new List<Timer>();
		internal static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> s_Coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		internal static readonly List<KeyValuePair<float, Object>> s_Destroys = new List<KeyValuePair<float, Object>>();
		internal static string s_PendingLevel;

		internal static IEnumerable<GameObject> All()
		{
			var stack = new Stack<Transform>(s_Roots.Select(g => g.transform).Reverse());
			while (stack.Count > 0)
			{
				Transform t = stack.Pop();
				yield return t.gameObject;
				for (int i = t.m_Children.Count - 1; i >= 0; i--) stack.Push(t.m_Children[i]);
			}
		}

		// The scripts of root and of its children, not below a child that is itself inactive.
		static List<MonoBehaviour> Behaviours(GameObject root, List<MonoBehaviour> list = null)
		{
			list = list ?? new List<MonoBehaviour>();
			list.AddRange(root.m_Components.OfType<MonoBehaviour>());
			foreach (Transform child in root.transform.m_Children) if (child.gameObject.m_Active) Behaviours(child.gameObject, list);
			return list;
		}

		// Runs one frame: Start, Update, coroutines, due Invokes and delayed Destroys, then a level change.
		public static void RunFrame(float deltaTime = 1f / 30f)
		{
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> live = All().Where(g => g.activeInHierarchy).SelectMany(g => g.m_Components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in live.Where(b => !b.m_Started))
				if (Alive(b)) { b.m_Started = true; b.Message("Start", new object[0]); }
			foreach (MonoBehaviour b in live)
				if (Alive(b)) b.Message("Update", new object[0]);
			foreach (var c in s_Coroutines.ToList())
				if (!Alive(c.Key) || !c.Value.MoveNext()) s_Coroutines.Remove(c);
			foreach (Timer timer in s_Invokes.Where(i => i.due <= Time.time).ToList())
			{
				s_Invokes.Remove(timer);
				if (!timer.target.m_Destroyed) timer.target.Message(timer.method, new object[0]);
			}
			foreach (var d in s_Destroys.Where(d => d.Key <= Time.time).ToList())
			{
				s_Destroys.Remove(d);
				DestroyNow(d.Value);
			}
			if (s_PendingLevel != null)
			{
				s_PendingLevel = null;
				// Only the old level's objects go in this stub, and no objects of the new level
				// are made, whereas Unity's LoadLevel would load them.
				foreach (GameObject go in s_Roots.Where(g => !g.m_KeepOnLoad).ToList()) DestroyNow(go);
			}
		}

		static bool Alive(MonoBehaviour b) { return !b.m_Destroyed && b.gameObject.activeInHierarchy; }

		// Destroys every object and clears timers, prefs, registered resources and time.
		public static void Reset()
		{
			foreach (GameObject go in s_Roots.ToList()) DestroyNow(go);
			s_Invokes.Clear();
			s_Coroutines.Clear();
			s_Destroys.Clear();
			s_PendingLevel = null;
			Application.loadedLevelName = null;
			Resources.s_Registered.Clear();
			PlayerPrefs.s_Values.Clear();
			Input.keys.Clear();
			Time.timeScale = 1f;
			Time.time = 0f;
		}

		internal static void Wake(MonoBehaviour b)
		{
			if (!b.m_Awoken) { b.m_Awoken = true; b.Message("Awake", new object[0]); }
			if (!b.m_Destroyed && b.gameObject.activeInHierarchy) b.Message("OnEnable", new object[0]);
		}

		internal static void Activate(GameObject go)
		{
			foreach (MonoBehaviour b in Behaviours(go)) if (!b.m_Destroyed && b.gameObject.activeInHierarchy) Wake(b);
		}

		internal static void Changed(GameObject go, bool before)
		{
			if (!before && go.activeInHierarchy) Activate(go);
			else if (before && !go.activeInHierarchy)
				foreach (MonoBehaviour b in Behaviours(go)) if (b.m_Awoken) b.Message("OnDisable", new object[0]);
		}

		/// <summary>
		/// Sends no OnDestroy in this stub, and a destroyed component gets no OnDisable either,
		/// unlike Unity, which calls them on a destroyed script that was active.
		/// </summary>
		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				var c = (Component)obj;
				c.m_Destroyed = true;
				c.gameObject.m_Components.Remove(c);
				return;
			}
			go.SetActive(false);
			foreach (Transform child in go.transform.m_Children.ToList()) DestroyNow(child.gameObject);
			foreach (Component c in go.m_Components) c.m_Destroyed = true;
			go.m_Destroyed = true;
			if (go.transform.parent != null) go.transform.parent.m_Children.Remove(go.transform); else s_Roots.Remove(go);
		}

		internal static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag, m_Active = source.m_Active };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.localRotation = source.transform.localRotation;
			if (parent != null)
			{
				s_Roots.Remove(copy);
				copy.transform.Attach(parent);
			}
			foreach (Component c in source.m_Components.Where(c => !(c is Transform)))
			{
				var clone = (Component)CloneComponent(c);
				clone.gameObject = copy;
				if (clone is MonoBehaviour) { ((MonoBehaviour)clone).m_Awoken = false; ((MonoBehaviour)clone).m_Started = false; }
				copy.m_Components.Add(clone);
				map[c] = clone;
			}
			foreach (Transform child in source.transform.m_Children) Clone(child.gameObject, copy.transform, map);
			return copy;
		}

		static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		static object CloneComponent(Component c) { return s_MemberwiseClone.Invoke(c, null); }

		// Points fields that referred into the original hierarchy at the copy's objects, as Unity does.
		internal static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(c);
					Object mapped;
					if (value is Object && map.TryGetValue((Object)value, out mapped)) f.SetValue(c, mapped);
					var array = value as Object[];
					if (array == null) continue;
					array = (Object[])array.Clone();
					for (int i = 0; i < array.Length; i++)
						if (!ReferenceEquals(array[i], null) && map.TryGetValue(array[i], out mapped)) array[i] = mapped;
					f.SetValue(c, array);
				}
		}
	}
}
