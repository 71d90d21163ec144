// Stand-in for Unity's player loop (not Unity). Engine is the stand-in's own plumbing, not a Unity
// API: the host and the tests drive frames with it. Order in a frame: Start, FixedUpdate steps of
// 0.02 s game time, Update, Invoke, coroutines, LateUpdate, then destroys and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation
		{
			internal MonoBehaviour _Owner;
			internal string _Name;
			internal float _Time;
		}

		internal static readonly List<GameObject> _Roots = new List<GameObject>();
		internal static readonly List<Behaviour> _Behaviours = new List<Behaviour>();
		internal static readonly List<Coroutine> _Coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> _Invokes = new List<Invocation>();
		private static readonly List<Object> _DestroyQueue = new List<Object>();
		private static readonly List<Behaviour> _Pending = new List<Behaviour>();
		private static readonly Dictionary<string, MethodInfo> _Methods = new Dictionary<string, MethodInfo>();
		private static int _BuildDepth;
		private static bool _Focused;

		// What the engine prints (print, Debug.Log, errors, scene loads, OpenURL, Quit).
		public static event Action<string> Printed;
		// Set by Application.Quit; the host ends when it sees it.
		public static bool QuitRequested;

		public static void Print(string message)
		{
			if (Printed != null) Printed(message); else Console.WriteLine(message);
		}

		public static GameObject[] Roots { get { return _Roots.ToArray(); } }

		// One frame of realDelta seconds (game time is that times Time.timeScale).
		public static void Step(float realDelta)
		{
			float delta = Math.Min(realDelta, 1f / 3f);
			Time._Unscaled = delta;
			Time._Delta = delta * Time.timeScale;
			Time._Time += Time._Delta;

			foreach (Behaviour b in _Behaviours.ToArray())
			{
				if (!b._Started && b._Awoken && Live(b))
				{
					b._Started = true;
					Call(b, "Start", null);
				}
			}
			if (!_Focused)
			{
				_Focused = true;
				CallAll("OnApplicationFocus", new object[] { true });
			}

			while (Time._FixedTime + Time.fixedDeltaTime <= Time._Time)
			{
				Time._FixedTime += Time.fixedDeltaTime;
				Time._InFixed = true;
				CallAll("FixedUpdate", null);
				ResumeCoroutines(true);
				Time._InFixed = false;
			}

			CallAll("Update", null);
			RunInvokes();
			ResumeCoroutines(false);
			CallAll("LateUpdate", null);

			while (_DestroyQueue.Count > 0)
			{
				Object o = _DestroyQueue[0];
				_DestroyQueue.RemoveAt(0);
				DestroyNow(o);
			}
			SceneManager.LoadPending();
			_Behaviours.RemoveAll(b => b._Destroyed);
			Input.EndFrame();
			Time._Frame++;
		}

		// Steps frames of `step` seconds until done() or `seconds` of frame time have passed. A
		// request in flight is waited for before each frame, so stepping faster than real time never
		// makes a loopback request look slow.
		public static bool RunUntil(Func<bool> done, float seconds, float step = 0.05f)
		{
			for (float t = 0f; t < seconds; t += step)
			{
				if (done()) return true;
				WWW.WaitPending();
				Step(step);
			}
			return done();
		}
		public static void Run(float seconds, float step = 0.05f) { RunUntil(() => false, seconds, step); }

		// Drops every object, coroutine and pending call, and starts time over.
		public static void Reset()
		{
			foreach (GameObject root in _Roots.ToArray()) MarkDestroyed(root);
			_Roots.Clear();
			_Behaviours.Clear();
			_Coroutines.Clear();
			_Invokes.Clear();
			_DestroyQueue.Clear();
			_Pending.Clear();
			_BuildDepth = 0;
			_Focused = false;
			QuitRequested = false;
			Time.Reset();
			Input.EndFrame();
			SceneManager.Reset();
		}

		private static void MarkDestroyed(GameObject go)
		{
			foreach (Transform child in go.transform._Children) MarkDestroyed(child.gameObject);
			foreach (Component c in go._Components) c._Destroyed = true;
			go._Destroyed = true;
		}

		private static bool Live(Behaviour b) { return !b._Destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		private static void CallAll(string method, object[] args)
		{
			foreach (Behaviour b in _Behaviours.ToArray())
				if (b._Started && Live(b)) Call(b, method, args);
		}

		// ---- building: objects made by a scene or prefab builder wake when the builder is done ----

		internal static void Build(Action builder)
		{
			_BuildDepth++;
			try
			{
				builder();
			}
			finally
			{
				EndBuild();
			}
		}

		private static void EndBuild()
		{
			if (--_BuildDepth > 0) return;
			Behaviour[] pending = _Pending.ToArray();
			_Pending.Clear();
			foreach (Behaviour b in pending)
				if (!b._Destroyed && !b._Awoken && b.gameObject.activeInHierarchy) Wake(b);
		}

		internal static void Added(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null) return;
			_Behaviours.Add(b);
			if (_BuildDepth > 0) _Pending.Add(b);
			else if (c.gameObject.activeInHierarchy) Wake(b);
		}

		private static void Wake(Behaviour b)
		{
			b._Awoken = true;
			Call(b, "Awake", null);
			if (b.enabled && !b._Destroyed) Call(b, "OnEnable", null);
		}

		// Awake on first activation; OnEnable/OnDisable; deactivation ends the coroutines.
		internal static void ActiveChanged(GameObject go, bool active)
		{
			if (_BuildDepth > 0) return;
			foreach (Component c in go._Components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b == null || b._Destroyed) continue;
				if (active)
				{
					if (!b._Awoken) Wake(b);
					else if (b.enabled) Call(b, "OnEnable", null);
				}
				else
				{
					if (b._Awoken && b.enabled) Call(b, "OnDisable", null);
					if (b is MonoBehaviour) StopCoroutines((MonoBehaviour)b, null);
				}
			}
			foreach (Transform child in go.transform._Children.ToArray())
				if (child.gameObject._ActiveSelf) ActiveChanged(child.gameObject, active);
		}

		// ---- destroying ----

		internal static void Destroy(Object obj)
		{
			if (!ReferenceEquals(obj, null) && !_DestroyQueue.Contains(obj)) _DestroyQueue.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj._Destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				DestroyObject(go);
				if (go.transform.parent == null) _Roots.Remove(go);
				else go.transform.parent._Children.Remove(go.transform);
			}
			else if (obj is Component && !(obj is Transform))
			{
				DestroyComponent((Component)obj);
				((Component)obj).gameObject._Components.Remove((Component)obj);
			}
			else
			{
				// Any other object, a Transform included, is only marked destroyed here; Unity
				// refuses to destroy a Transform, logs an error and leaves it in place.
				obj._Destroyed = true;
			}
		}

		private static void DestroyObject(GameObject go)
		{
			foreach (Transform child in go.transform._Children.ToArray()) DestroyObject(child.gameObject);
			foreach (Component c in go._Components.ToArray()) DestroyComponent(c);
			go._Destroyed = true;
		}

		private static void DestroyComponent(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b != null && b._Awoken)
			{
				if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnDisable", null);
				Call(b, "OnDestroy", null);
			}
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				StopCoroutines(mb, null);
				_Invokes.RemoveAll(i => i._Owner == mb);
			}
			c._Destroyed = true;
		}

		// ---- coroutines and Invoke ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Print(string.Format("Coroutine couldn't be started because the game object '{0}' is inactive!", owner.name));
				return null;
			}
			Coroutine c = new Coroutine { _Owner = owner, _Name = name, _Routine = routine };
			_Coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine c in _Coroutines)
				if (c._Owner == owner && (name == null || c._Name == name)) c._Done = true;
		}

		private static void Advance(Coroutine c)
		{
			bool more;
			try
			{
				more = c._Routine.MoveNext();
			}
			catch (Exception e)
			{
				LogException(e);
				more = false;
			}
			if (!more || c._Done)
			{
				c._Done = true;
				return;
			}
			// Only WaitForSeconds and WaitForFixedUpdate are told apart here: any other yielded
			// value, a nested Coroutine included, resumes on the next frame, whereas Unity waits
			// for a yielded coroutine to finish.
			object y = c._Routine.Current;
			c._Fixed = y is WaitForFixedUpdate;
			c._ResumeTime = y is WaitForSeconds ? Time.time + ((WaitForSeconds)y)._Seconds : 0f;
			c._Frame = Time.frameCount;
		}

		private static void ResumeCoroutines(bool fixedStep)
		{
			foreach (Coroutine c in _Coroutines.ToArray())
			{
				if (c._Done || c._Fixed != fixedStep) continue;
				if (!fixedStep && (c._Frame >= Time.frameCount || Time.time < c._ResumeTime)) continue;
				Advance(c);
			}
			_Coroutines.RemoveAll(c => c._Done);
		}

		private static void RunInvokes()
		{
			List<Invocation> due = _Invokes.FindAll(i => i._Time <= Time.time);
			due.Sort((a, b) => a._Time.CompareTo(b._Time));
			foreach (Invocation i in due)
			{
				if (!_Invokes.Remove(i) || i._Owner._Destroyed) continue;
				if (!Call(i._Owner, i._Name, null))
					Print(string.Format("Trying to Invoke method: {0}.{1} couldn't be called.", i._Owner.GetType().Name, i._Name));
			}
		}

		// ---- calling methods by name (private ones too, the most derived first) ----

		public static MethodInfo FindMethod(Type type, string name, int argc)
		{
			string key = type.FullName + ":" + name + ":" + argc;
			MethodInfo found;
			if (_Methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length == argc && !m.IsGenericMethodDefinition)
					{
						found = m;
						break;
					}
				}
			}
			_Methods[key] = found;
			return found;
		}

		// Calls the method if the object has it; an exception is printed and the loop goes on.
		internal static bool Call(object target, string name, object[] args)
		{
			MethodInfo m = FindMethod(target.GetType(), name, args == null ? 0 : args.Length);
			if (m == null) return false;
			try
			{
				m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException);
			}
			return true;
		}

		// For StartCoroutine by name: returns what the method returns.
		internal static object Invoke(object target, string name, object[] args)
		{
			MethodInfo m = FindMethod(target.GetType(), name, args.Length);
			if (m == null)
			{
				Print(string.Format("Coroutine '{0}' couldn't be started!", name));
				return null;
			}
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException);
				return null;
			}
		}

		internal static void LogException(Exception e)
		{
			string[] stack = (e.StackTrace ?? string.Empty).Split('\n');
			Print(string.Format("{0}: {1}\n{2}", e.GetType().Name, e.Message, string.Join("\n", stack, 0, Math.Min(3, stack.Length)).TrimEnd()));
		}
	}

	public static class Time
	{
		internal static float _Time, _Delta, _Unscaled, _FixedTime;
		internal static bool _InFixed;
		internal static int _Frame;

		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float time { get { return _InFixed ? _FixedTime : _Time; } }
		public static float deltaTime { get { return _InFixed ? fixedDeltaTime : _Delta; } }
		public static float unscaledDeltaTime { get { return _Unscaled; } }
		public static int frameCount { get { return _Frame; } }

		internal static void Reset()
		{
			_Time = _Delta = _Unscaled = _FixedTime = 0f;
			_InFixed = false;
			_Frame = 0;
			timeScale = 1f;
		}
	}

	public enum KeyCode { None = 0, Escape = 27 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	// No touch screen here: the host presses the mouse or a key for one frame.
	public static class Input
	{
		private static bool _MouseDown;
		private static Vector3 _MousePosition;
		private static readonly HashSet<KeyCode> _Keys = new HashSet<KeyCode>();

		/// <summary>
		/// This holds the last point given to PressMouse; Unity reports where the cursor is on
		/// every frame.
		/// </summary>
		public static Vector3 mousePosition { get { return _MousePosition; } }
		/// <summary>
		/// Only button 0 can ever read true here; Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && _MouseDown; }
		public static bool GetKeyDown(KeyCode key) { return _Keys.Contains(key); }
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }

		// Stand-in plumbing: true during the next frame.
		public static void PressMouse(Vector3 position)
		{
			_MouseDown = true;
			_MousePosition = position;
		}
		public static void PressKey(KeyCode key) { _Keys.Add(key); }

		internal static void EndFrame()
		{
			_MouseDown = false;
			_Keys.Clear();
		}
	}
}
