// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform): plain C# objects, no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		internal bool destroyed;
		string mName = string.Empty;
		public virtual string name { get { return mName; } set { mName = value; } }

		public override string ToString() { return name; }

		// The engine's null rule: a destroyed object equals null and converts to false.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : (o == null && destroyed); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		/// <summary>
		/// The delay t is ignored and destruction happens at once, whereas Unity waits t seconds
		/// and at least until the end of the current frame; a Transform is also removed here like
		/// any other component, where Unity refuses to destroy one.
		/// </summary>
		public static void Destroy(Object obj, float t)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			if (obj is GameObject go) go.DestroyTree();
			else if (obj is Component c) c.gameObject.RemoveComponent(c);
			else obj.destroyed = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in GameObject.all.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c)) return c;
			}
			return null;
		}
		public static T FindObjectOfType<T>() where T : Object { return FindObjectOfType(typeof(T)) as T; }

		public static T Instantiate<T>(T original) where T : Object
		{
			if (original is GameObject go) return go.CloneTree(null) as T;
			if (original is Component c) return c.gameObject.CloneTree(null).GetComponent(c.GetType()) as T;
			// Any other Object comes back as the same instance, not as a copy the way Unity would
			// make one.
			return original;
		}
		/// <summary>
		/// The copy is built and woken at the root and only then moved under parent, so its Awake
		/// and OnEnable run before it has that parent; Unity creates it under parent first.
		/// </summary>
		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			T copy = Instantiate(original);
			GameObject go = copy as GameObject ?? (copy as Component)?.gameObject;
			if (go != null) go.transform.SetParent(parent);
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		bool mActiveSelf = true;
		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.Attach(this);
			components.Add(transform);
			all.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return mActiveSelf; } }
		public bool activeInHierarchy
		{
			get { return !destroyed && mActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (mActiveSelf == value || destroyed) return;
			bool parentActive = transform.parent == null || transform.parent.gameObject.activeInHierarchy;
			mActiveSelf = value;
			if (!parentActive) return;
			if (value) Activated(); else Deactivated();
		}

		// Walks the subtree that just became active: Awake (once) then OnEnable for each component.
		internal void Activated()
		{
			foreach (Component c in components.ToArray())
				if (c is Behaviour b) b.Wake();
			foreach (Transform child in transform.children.ToArray())
				if (child.gameObject.mActiveSelf) child.gameObject.Activated();
		}

		internal void Deactivated()
		{
			foreach (Transform child in transform.children.ToArray())
				if (child.gameObject.mActiveSelf) child.gameObject.Deactivated();
			foreach (Component c in components.ToArray())
				if (c is Behaviour b) b.Sleep();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.Attach(this);
			components.Add(c);
			if (activeInHierarchy && c is Behaviour b) b.Wake();
			return c;
		}

		internal void RemoveComponent(Component c)
		{
			if (c is Behaviour b && activeInHierarchy) b.Sleep();
			components.Remove(c);
			c.destroyed = true;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			if (destroyed) return null;
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}
		void Collect<T>(List<T> found, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in components)
				if (c is T t) found.Add(t);
			foreach (Transform child in transform.children)
				child.gameObject.Collect(found, includeInactive);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				if (Messages.Send(c, methodName, value)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject root in all.ToArray())
				{
					if (root.transform.parent != null || root.name != parts[0] || !root.activeInHierarchy) continue;
					Transform t = root.transform.Find(parts[1]);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			foreach (GameObject go in all.ToArray())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return all.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}

		/// <summary>
		/// Only OnDisable reaches the scripts here; Unity also sends OnDestroy to each
		/// MonoBehaviour, which this stub never does.
		/// </summary>
		internal void DestroyTree()
		{
			try
			{
				if (activeInHierarchy) Deactivated();
			}
			finally
			{
				MarkDestroyed();
				if (transform.parent != null) transform.parent.children.Remove(transform);
			}
		}
		internal void MarkDestroyed()
		{
			foreach (Transform child in transform.children.ToArray()) child.gameObject.MarkDestroyed();
			foreach (Component c in components) { c.destroyed = true; if (c is MonoBehaviour m) m.StopAllCoroutines(); }
			destroyed = true;
			all.Remove(this);
		}

		// Deep copy: the hierarchy and its components, with references that lead inside the copied
		// tree re-pointed to the copies.
		internal GameObject CloneTree(Transform parent)
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = CopyNode(map, parent);
			copy.name = name + "(Clone)";
			foreach (object o in map.Values)
				if (o is Component c && !(c is Transform)) Repoint(c, map);
			if (copy.activeInHierarchy) copy.Activated();
			return copy;
		}
		GameObject CopyNode(Dictionary<object, object> map, Transform parent)
		{
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.mActiveSelf = false;
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copy.transform.localRotation = transform.localRotation;
			if (parent != null) copy.transform.SetParent(parent);
			foreach (Component c in components)
			{
				if (c is Transform) continue;
				Component cc = c.CloneFor(copy);
				map[c] = cc;
			}
			foreach (Transform child in transform.children)
				child.gameObject.CopyNode(map, copy.transform);
			copy.mActiveSelf = mActiveSelf;
			return copy;
		}
		static void Repoint(Component c, Dictionary<object, object> map)
		{
			for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v == null) continue;
					// Arrays of value types stay shared with the original, unlike Unity, which
					// copies serialized arrays; references held inside nested plain classes are
					// not re-pointed either.
					if (map.TryGetValue(v, out object mapped)) f.SetValue(c, mapped);
					else if (v is Array arr && !f.FieldType.GetElementType().IsValueType)
					{
						Array na = (Array)arr.Clone();
						for (int i = 0; i < na.Length; i++)
						{
							object e = na.GetValue(i);
							if (e != null && map.TryGetValue(e, out object me)) na.SetValue(me, i);
						}
						f.SetValue(c, na);
					}
					else if (v is IList list && v.GetType().IsGenericType && !(v is Array))
					{
						IList nl = (IList)Activator.CreateInstance(v.GetType());
						foreach (object e in list) nl.Add(e != null && map.TryGetValue(e, out object me) ? me : e);
						f.SetValue(c, nl);
					}
				}
			}
		}
	}

	public class Component : Object
	{
		GameObject mGameObject;
		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public override string name { get { return mGameObject == null ? base.name : mGameObject.name; } set { mGameObject.name = value; } }
		public string tag { get { return mGameObject.tag; } set { mGameObject.tag = value; } }

		internal void Attach(GameObject go) { mGameObject = go; }
		internal virtual Component CloneFor(GameObject go)
		{
			// Every field is copied here, private and non-serialized ones too, and reference
			// fields stay shared until Repoint replaces them; Unity's Instantiate copies only
			// serialized fields.
			Component c = (Component)MemberwiseClone();
			c.mGameObject = go;
			c.ResetClone();
			go.components.Add(c);
			return c;
		}
		internal virtual void ResetClone() { }

		public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return mGameObject.GetComponent(type); }
		public T[] GetComponentsInChildren<T>() { return mGameObject.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return mGameObject.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName) { mGameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { mGameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { mGameObject.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		bool mEnabled = true;
		internal bool awoken, started, onEnabled;

		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value) return;
				mEnabled = value;
				if (!gameObject.activeInHierarchy || !awoken) return;
				if (value) { onEnabled = true; Messages.Send(this, "OnEnable", null); }
				else { Disable(); }
			}
		}

		internal override void ResetClone() { awoken = false; started = false; onEnabled = false; }

		internal void Wake()
		{
			if (destroyed) return;
			if (!awoken) { awoken = true; Messages.Send(this, "Awake", null); }
			if (destroyed || !mEnabled || onEnabled || !gameObject.activeInHierarchy) return;
			onEnabled = true;
			Messages.Send(this, "OnEnable", null);
		}
		internal void Sleep()
		{
			if (this is MonoBehaviour m) m.StopAllCoroutines();
			if (mEnabled && onEnabled) Disable();
		}
		void Disable()
		{
			onEnabled = false;
			Messages.Send(this, "OnDisable", null);
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal readonly List<Player.Invocation> invokes = new List<Player.Invocation>();

		internal override void ResetClone()
		{
			base.ResetClone();
			typeof(MonoBehaviour).GetField("coroutines", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(this, new List<Coroutine>());
			typeof(MonoBehaviour).GetField("invokes", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(this, new List<Player.Invocation>());
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (destroyed || !gameObject.activeInHierarchy)
			{
				Debug.LogWarning("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(this, routine);
			coroutines.Add(co);
			co.MoveNext();
			return co;
		}
		public void StopAllCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray()) co.Stop();
			coroutines.Clear();
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			invokes.Add(new Player.Invocation { method = methodName, due = Time.time + time, rate = repeatRate });
		}
		public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform mParent;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent { get { return mParent; } set { SetParent(value); } }
		public void SetParent(Transform p) { SetParent(p, true); }
		/// <summary>
		/// worldPositionStays is ignored and localPosition is kept as it was, so the world position
		/// shifts with the new parent, whereas Unity by default adjusts the local values to keep
		/// the world position.
		/// </summary>
		public void SetParent(Transform p, bool worldPositionStays)
		{
			bool wasActive = gameObject.activeInHierarchy;
			if (mParent != null) mParent.children.Remove(this);
			mParent = p;
			if (p != null) p.children.Add(this);
			bool isActive = gameObject.activeInHierarchy;
			if (wasActive && !isActive) gameObject.Deactivated();
			else if (!wasActive && isActive) gameObject.Activated();
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public Transform Find(string path)
		{
			Transform cur = this;
			foreach (string part in path.Split('/'))
			{
				cur = cur.children.FirstOrDefault(c => c.gameObject.name == part);
				if (cur == null) return null;
			}
			return cur;
		}

		/// <summary>
		/// Only parent positions are summed here; Unity also applies each parent's rotation and
		/// scale.
		/// </summary>
		public Vector3 position
		{
			get { return mParent == null ? localPosition : mParent.position + localPosition; }
			set { localPosition = mParent == null ? value : value - mParent.position; }
		}
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
	}

	// Message dispatch as the engine does it: the method is looked up by name on the object's class,
	// else its nearest base class, public or not, and only that one is called.
	internal static class Messages
	{
		internal static MethodInfo Find(Type type, string name, int argCount)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo[] ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
				if (ms.Length == 0) continue;
				return ms.FirstOrDefault(m => m.GetParameters().Length == argCount) ?? ms[0];
			}
			return null;
		}

		internal static bool Send(Component c, string name, object value)
		{
			MethodInfo m = Find(c.GetType(), name, 1);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			object result;
			try { result = m.Invoke(c, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			if (result is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
			return true;
		}
	}
}
