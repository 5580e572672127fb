// Stand-in for the engine: cameras, lights, renderers, text, audio, animation and box physics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (GameObject g in EngineHost.objects)
				{
					Camera c = g.GetComponent<Camera>();
					if (c != null && c.enabled && g.tag == "MainCamera" && g.activeInHierarchy) return c;
				}
				return null;
			}
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class AudioClip : Object { }

	public static class AudioListener
	{
		public static bool pause;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1, volume = 1;
		public bool mute;
		public void Play() { PlayOneShot(clip); }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1); }
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (!mute && !AudioListener.pause) EngineHost.Write("sound: " + (clip == null ? "" : clip.name));
		}
	}

	public class AnimationState
	{
		public float speed = 1;
		internal float time, length;
		internal bool playing;
	}

	public class Animation : Behaviour
	{
		internal Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();
		public AnimationState this[string name] { get { return clips[name]; } }
		public bool IsPlaying(string name) { AnimationState s = clips[name]; return s.playing && s.time < s.length; }
		/// <summary>
		/// Restarts the clip at once and ignores fadeLength. Unity blends over that time and fades
		/// out the other clips.
		/// </summary>
		public void CrossFade(string name, float fadeLength) { clips[name].time = 0; clips[name].playing = true; }
	}

	public class Rigidbody : Component
	{
		bool kinematic;
		internal Vector3 velocity;
		public bool isKinematic { get { return kinematic; } set { kinematic = value; if (value) velocity = Vector3.zero; } }
		/// <summary>
		/// Adds force times 0.02 to velocity regardless of mass, even on a kinematic body. In
		/// Unity, ForceMode.Force divides by mass, and a kinematic body ignores forces.
		/// </summary>
		public void AddForce(Vector3 force) { velocity = velocity + force * 0.02f; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		internal Vector3 Min { get { return transform.position + center - size * 0.5f; } }
		internal Vector3 Max { get { return transform.position + center + size * 0.5f; } }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
			foreach (BoxCollider b in EngineHost.Colliders())
			{
				if ((layerMask & (1 << b.gameObject.layer)) == 0) continue;
				Vector3 mn = b.Min, mx = b.Max;
				float[] lo = { mn.x, mn.y, mn.z }, hi = { mx.x, mx.y, mx.z };
				float near = 0, far = maxDistance;
				bool inside = true;
				for (int i = 0; i < 3; i++)
				{
					inside &= o[i] >= lo[i] && o[i] <= hi[i];
					if (Math.Abs(d[i]) < 1e-9) { if (o[i] < lo[i] || o[i] > hi[i]) far = -1; continue; }
					float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (!inside && near <= far && near < hitInfo.distance) hitInfo = new RaycastHit { collider = b, distance = near };
			}
			return hitInfo.collider != null;
		}
	}
}
