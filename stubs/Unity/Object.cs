// Stand-in for Unity's object model (not Unity): objects, components and a translation-only
// transform hierarchy. Lifecycle calls are made by Engine (Engine.cs).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool _Destroyed;
		private string _Name = string.Empty;

		public virtual string name { get { return _Name; } set { _Name = value; } }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		private static bool IsNull(Object o) { return ReferenceEquals(o, null) || o._Destroyed; }

		// Destroyed at the end of the frame.
		public static void Destroy(Object obj) { Engine.Destroy(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			// The root of whatever object is given is kept here; Unity only honours root objects,
			// or components on them, and warns about the others.
			if (go != null) go.transform.root.gameObject._DontDestroy = true;
		}

		// Only prefabs from Resources.Load can be copied: their builder makes a fresh copy.
		public static Object Instantiate(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject prefab = original as GameObject;
			if (prefab == null || prefab._Prefab == null) throw new NotSupportedException("Instantiate needs a prefab from Resources.Load");
			GameObject copy = null;
			Engine.Build(() =>
			{
				copy = prefab._Prefab();
				copy.name = prefab.name + "(Clone)";
			});
			return copy;
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> _Components = new List<Component>();
		internal bool _ActiveSelf = true;
		internal bool _DontDestroy;
		internal Func<GameObject> _Prefab;
		private readonly Transform _Transform;

		/// <summary>
		/// Any string is accepted here; in Unity, setting a tag that is not defined in the project
		/// throws.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			_Transform = new Transform();
			_Transform._GameObject = this;
			_Components.Add(_Transform);
			if (inScene) Engine._Roots.Add(this);
		}

		public Transform transform { get { return _Transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return _ActiveSelf; } }
		public bool activeInHierarchy { get { return _ActiveSelf && (_Transform.parent == null || _Transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (_ActiveSelf == value) return;
			bool was = activeInHierarchy;
			_ActiveSelf = value;
			if (was != activeInHierarchy) Engine.ActiveChanged(this, !was);
		}

		public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c._GameObject = this;
			_Components.Add(c);
			Engine.Added(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in _Components) if (c is T && !c._Destroyed) return (T)(object)c;
			return default(T);
		}
		public Component GetComponent(Type type)
		{
			foreach (Component c in _Components) if (type.IsInstanceOfType(c) && !c._Destroyed) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			return _Components.FindAll(c => c is T && !c._Destroyed).ConvertAll(c => (T)(object)c).ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			if (!includeInactive && !activeInHierarchy) return default(T);
			T t = GetComponent<T>();
			if (t != null) return t;
			foreach (Transform child in _Transform._Children)
			{
				t = child.gameObject.GetComponentInChildren<T>(includeInactive);
				if (t != null) return t;
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			Collect(this, list, includeInactive);
			return list.ToArray();
		}
		private static void Collect<T>(GameObject go, List<T> list, bool includeInactive)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go._Components) if (c is T && !c._Destroyed) list.Add((T)(object)c);
			foreach (Transform child in go._Transform._Children) Collect(child.gameObject, list, includeInactive);
		}

		// Calls the method on every behaviour of an active object that has it.
		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			if (activeInHierarchy)
			{
				foreach (Component c in _Components.ToArray())
				{
					// Without a value only methods with no parameters are looked up, and with a
					// value only methods with one parameter, so a receiver that takes no
					// parameters gets nothing when a value is sent; Unity lets such a receiver
					// ignore the argument.
					if (c is MonoBehaviour && !c._Destroyed && Engine.Call(c, methodName, value == null ? null : new object[] { value }) ) received = true;
				}
			}
			if (!received) Engine.Print(string.Format("SendMessage {0} has no receiver!", methodName));
		}

		// Active objects only; a path "a/b" starts at a root object.
		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split('/');
			foreach (GameObject root in Engine._Roots.ToArray())
			{
				GameObject found = parts.Length > 1 ? FindPath(root, parts) : FindName(root, name);
				if (found != null) return found;
			}
			return null;
		}
		private static GameObject FindPath(GameObject root, string[] parts)
		{
			if (root.name != parts[0] || !root.activeInHierarchy) return null;
			Transform t = root.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
			return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
		}
		private static GameObject FindName(GameObject go, string name)
		{
			if (!go.activeInHierarchy) return null;
			if (go.name == name) return go;
			foreach (Transform child in go.transform._Children)
			{
				GameObject found = FindName(child.gameObject, name);
				if (found != null) return found;
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject _GameObject;

		public GameObject gameObject { get { return _GameObject; } }
		public Transform transform { get { return _GameObject.transform; } }
		public override string name { get { return _GameObject.name; } set { _GameObject.name = value; } }
		public string tag { get { return _GameObject.tag; } set { _GameObject.tag = value; } }

		public T GetComponent<T>() { return _GameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return _GameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return _GameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return _GameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return _GameObject.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName) { _GameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { _GameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		private bool _Enabled = true;
		internal bool _Awoken;
		internal bool _Started;

		public bool enabled
		{
			get { return _Enabled; }
			set
			{
				if (_Enabled == value) return;
				_Enabled = value;
				if (_Awoken && gameObject.activeInHierarchy) Engine.Call(this, value ? "OnEnable" : "OnDisable", null);
			}
		}

		public bool isActiveAndEnabled { get { return _Enabled && gameObject.activeInHierarchy; } }
	}

	// Position is the parent's position plus the local one; parent rotation and scale are not applied.
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> _Children = new List<Transform>();
		private Transform _Parent;
		private Vector3 _LocalPosition;
		private Quaternion _LocalRotation;

		public Vector3 localScale = Vector3.one;

		internal Transform() { }

		public Transform parent { get { return _Parent; } set { SetParent(value, true); } }
		public Transform root { get { return _Parent == null ? this : _Parent.root; } }
		public int childCount { get { return _Children.Count; } }

		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			if (p == _Parent) return;
			bool was = gameObject.activeInHierarchy;
			Vector3 world = position;
			if (_Parent == null) Engine._Roots.Remove(gameObject); else _Parent._Children.Remove(this);
			_Parent = p;
			if (p == null) Engine._Roots.Add(gameObject); else p._Children.Add(this);
			if (worldPositionStays) position = world;
			if (was != gameObject.activeInHierarchy) Engine.ActiveChanged(gameObject, !was);
		}

		public Vector3 localPosition { get { return _LocalPosition; } set { _LocalPosition = value; } }
		public Vector3 position
		{
			get { return _Parent == null ? _LocalPosition : _Parent.position + _LocalPosition; }
			set { _LocalPosition = _Parent == null ? value : value - _Parent.position; }
		}

		public Quaternion localRotation { get { return _LocalRotation; } set { _LocalRotation = value; } }
		public Vector3 localEulerAngles { get { return _LocalRotation.eulerAngles; } set { _LocalRotation.eulerAngles = value; } }
		public Vector3 eulerAngles { get { return _LocalRotation.eulerAngles; } set { _LocalRotation.eulerAngles = value; } }

		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.magnitude < 1E-05f) return;
			float yaw = (float)(Math.Atan2(d.x, d.z) * 180.0 / Math.PI);
			float pitch = (float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180.0 / Math.PI);
			eulerAngles = new Vector3(pitch, yaw, 0f);
		}

		public Transform GetChild(int index) { return _Children[index]; }

		public int GetSiblingIndex() { return _Parent == null ? Engine._Roots.IndexOf(gameObject) : _Parent._Children.IndexOf(this); }
		public void SetSiblingIndex(int index)
		{
			// Root objects are not reordered here, unlike Unity, which changes their order in the
			// scene.
			if (_Parent == null) return;
			_Parent._Children.Remove(this);
			_Parent._Children.Insert(Mathf.Clamp(index, 0, _Parent._Children.Count), this);
		}

		// Finds a child by name or "a/b" path, active or not.
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t._Children.Find(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public IEnumerator GetEnumerator() { return _Children.ToArray().GetEnumerator(); }
	}
}
