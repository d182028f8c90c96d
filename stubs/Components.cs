// Stand-in for Unity's built-in components that the scripts use: Camera, Animator, AudioSource,
// ParticleSystem, colliders and Sprite. Nothing is drawn or played; they keep their state.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled);
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<int, object> _values = new Dictionary<int, object>();
		public static int StringToHash(string name) => name.GetHashCode();
		public void SetBool(int id, bool value) { _values[id] = value; }
		public void SetFloat(int id, float value) { _values[id] = value; }
		// Nothing is animated, so there is no state to move on.
		public void ForceStateNormalizedTime(float time) { }
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; Debug.Log(gameObject.name + ": sound plays"); }
	}

	public class ParticleSystem : Component
	{
		public void Play() { Debug.Log(gameObject.name + ": particles play"); }
	}

	public abstract class Collider : Behaviour
	{
		public bool isTrigger;
		public abstract Bounds bounds { get; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		// The world box around the 8 corners, through the transform.
		public override Bounds bounds
		{
			get
			{
				var b = new Bounds { min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = new Vector3(float.MinValue, float.MinValue, float.MinValue) };
				for (int i = 0; i < 8; i++)
				{
					var p = transform.TransformPoint(center + Vector3.Scale(size, new Vector3((i & 1) - 0.5f, (i >> 1 & 1) - 0.5f, (i >> 2 & 1) - 0.5f)));
					b.min = Vector3.Min(b.min, p);
					b.max = Vector3.Max(b.max, p);
				}
				return b;
			}
		}
	}

	public class Collision
	{
		public GameObject gameObject { get; }
		internal Collision(GameObject other) { gameObject = other; }
	}

	public class Sprite : Object { }
}
