// Stand-in for Unity's MonoBehaviour (not Unity): coroutines, Invoke and print. Engine runs them.
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float _Seconds;
		public WaitForSeconds(float seconds) { _Seconds = seconds; }
	}

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour _Owner;
		internal string _Name;
		internal IEnumerator _Routine;
		internal bool _Done;
		internal bool _Fixed;
		internal float _ResumeTime;
		internal int _Frame;
	}

	public class MonoBehaviour : Behaviour
	{
		// Runs at once up to the first yield.
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = Engine.Invoke(this, methodName, value == null ? new object[0] : new object[] { value }) as IEnumerator;
			return routine == null ? null : Engine.StartCoroutine(this, routine, methodName);
		}

		// Stops every run started by that name.
		public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine._Done = true; }
		public void StopAllCoroutines() { Engine.StopCoroutines(this, null); }

		// Calls the method after a delay in game time.
		public void Invoke(string methodName, float time) { Engine._Invokes.Add(new Engine.Invocation { _Owner = this, _Name = methodName, _Time = Time.time + time }); }
		public void CancelInvoke(string methodName) { Engine._Invokes.RemoveAll(i => i._Owner == this && i._Name == methodName); }

		public static void print(object message) { Debug.Log(message); }
	}
}
