// Stand-in for Unity's built-in components (not Unity): nothing is rendered or heard; each keeps the
// state the game reads, and the agent really moves its transform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	// Screen points are world points seen from the camera at 100 pixels a unit, centred on the screen.
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		public static Camera main
		{
			get
			{
				foreach (Behaviour b in Engine._Behaviours)
					if (b is Camera && !b._Destroyed && b.isActiveAndEnabled && b.tag == "MainCamera") return (Camera)b;
				return null;
			}
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			return new Vector3(d.x * 100f + Screen.width / 2f, d.y * 100f + Screen.height / 2f, d.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.position + new Vector3((position.x - Screen.width / 2f) / 100f, (position.y - Screen.height / 2f) / 100f, position.z);
		}
	}

	public class AnimationClip : Object
	{
		public float length { get; set; } = 1f;
	}

	public class Animation : Behaviour
	{
		private readonly Dictionary<string, AnimationClip> _Clips = new Dictionary<string, AnimationClip>();

		public void AddClip(AnimationClip clip, string newName)
		{
			clip.name = newName;
			_Clips[newName] = clip;
		}

		public AnimationClip GetClip(string name)
		{
			AnimationClip clip;
			return _Clips.TryGetValue(name, out clip) ? clip : null;
		}

		// Nothing is animated here.
		public void CrossFade(string animation) { }
	}

	// Plays for `duration` seconds of game time, then is stopped.
	public class ParticleSystem : Component
	{
		public float duration = 1f;
		private float _End = float.NegativeInfinity;

		public void Play() { _End = Time.time + duration; }
		public void Stop() { _End = float.NegativeInfinity; }
		public bool isPlaying { get { return Time.time < _End; } }
		public bool isStopped { get { return !isPlaying; } }
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		private bool _Playing;

		public void Play() { _Playing = true; }
		public void Stop() { _Playing = false; }
		public bool isPlaying { get { return _Playing; } }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	// No physics engine: trigger calls are not simulated.
	public class Collider : Component { }
	public class BoxCollider : Collider { }
}

namespace UnityEngine.AI
{
	// Moves its transform in a straight line at `speed` and stops on the destination.
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		private Vector3 _Destination;
		private bool _Set;
		private bool _Moving;

		public Vector3 destination
		{
			get { return _Set ? _Destination : transform.position; }
			set { SetDestination(value); }
		}

		public bool SetDestination(Vector3 target)
		{
			if (!isActiveAndEnabled) return false;
			_Destination = target;
			_Set = true;
			_Moving = true;
			return true;
		}

		private void Update()
		{
			if (!_Moving) return;
			transform.position = Vector3.MoveTowards(transform.position, _Destination, speed * Time.deltaTime);
			if (transform.position == _Destination) _Moving = false;
		}
	}
}
