// Stand-in for the game engine's built-in components. Rendering, sound and particles only keep
// their values; animations keep time and send their clips' events; cameras turn screen points into
// rays and back.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length = 1;
		public List<AnimationEvent> events = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent e) { events.Add(e); }
	}

	[Serializable]
	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	[Serializable]
	public class AnimationState
	{
		public AnimationClip clip;
		public string name;
		public int layer;
		public bool enabled;
		public float time;
		public float normalizedTime { get { return time / clip.length; } set { time = value * clip.length; } }
	}

	/// <summary>Plays clips for their length; a clip's events are sent as messages as their time
	/// passes.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		List<AnimationState> states = new List<AnimationState>();

		public void AddClip(AnimationClip added, string newName)
		{
			states.Add(new AnimationState { clip = added, name = newName });
		}

		public AnimationState this[string stateName] { get { return states.Find(s => s.name == stateName); } }
		public AnimationClip GetClip(string clipName) { AnimationState s = this[clipName]; return s == null ? null : s.clip; }
		public bool isPlaying { get { return states.Exists(s => s.enabled); } }
		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }

		AnimationState State(string stateName)
		{
			AnimationState s = this[stateName];
			if (s == null && clip != null && clip.name == stateName)
				AddClip(clip, stateName);
			return this[stateName];
		}

		public bool Play() { return clip != null && Play(clip.name); }

		/// <summary>Stops the other clips of the same layer; a clip already playing goes on from
		/// where it is.</summary>
		public bool Play(string stateName)
		{
			AnimationState s = State(stateName);
			if (s == null)
				return false;
			foreach (AnimationState other in states)
				if (other != s && other.layer == s.layer)
					Stop(other);
			s.enabled = true;
			return true;
		}

		/// <summary>
		/// Switches to the clip at once, with no fade. Unity's CrossFade blends the clips over a
		/// fade time, three tenths of a second by default.
		/// </summary>
		public void CrossFade(string stateName) { Play(stateName); }

		/// <summary>
		/// No weight is kept here: a positive target only enables the clip, and zero or less stops
		/// it. Unity fades the weight toward the target.
		/// </summary>
		public void Blend(string stateName, float targetWeight = 1)
		{
			AnimationState s = State(stateName);
			if (s == null)
				return;
			if (targetWeight <= 0)
				Stop(s);
			else
				s.enabled = true;
		}

		public void Stop() { states.ForEach(Stop); }

		static void Stop(AnimationState s)
		{
			s.enabled = false;
			s.time = 0;
		}

		internal override void EngineStart()
		{
			if (playAutomatically)
				Play();
		}

		internal void Advance(float deltaTime)
		{
			foreach (AnimationState s in states.ToArray())
			{
				if (!s.enabled)
					continue;
				float from = s.time;
				s.time += deltaTime;
				foreach (AnimationEvent e in s.clip.events)
					if ((e.time > from || (from == 0 && e.time == 0)) && e.time <= s.time && gameObject)
						gameObject.SendMessage(e.functionName, null, SendMessageOptions.RequireReceiver);
				// There is no wrap mode here, so every clip stops and rewinds at its end. Unity
				// can loop or hold a clip by its wrap mode.
				if (s.time >= s.clip.length)
					Stop(s);
			}
		}
	}

	public class AudioClip : Object
	{
		public float length = 1;
	}

	/// <summary>Plays nothing: isPlaying is true from Play until the clip's length has passed in
	/// real time, or Stop.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool ignoreListenerVolume;
		[NonSerialized] float playingUntil = -1;

		public bool isPlaying { get { return Time.realtimeSinceStartup < playingUntil; } }
		public void Play() { playingUntil = Time.realtimeSinceStartup + (clip == null ? 0 : clip.length); }
		public void Stop() { playingUntil = -1; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public bool orthographic;
		public float orthographicSize = 5;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000;
		public int cullingMask = -1;
		public Color backgroundColor;

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera mainCamera
		{
			get
			{
				foreach (Camera c in (Camera[])Object.FindObjectsOfType(typeof(Camera)))
					if (c.enabled && c.tag == "MainCamera")
						return c;
				return null;
			}
		}

		float Aspect { get { return (float)Screen.width / Screen.height; } }
		float HalfHeight { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }

		public Ray ScreenPointToRay(Vector3 screen)
		{
			float nx = screen.x / Screen.width * 2 - 1;
			float ny = screen.y / Screen.height * 2 - 1;
			Quaternion r = transform.rotation;
			if (orthographic)
			{
				Vector3 offset = new Vector3(nx * orthographicSize * Aspect, ny * orthographicSize, 0);
				return new Ray(transform.position + r * offset, r * Vector3.forward);
			}
			return new Ray(transform.position, r * new Vector3(nx * HalfHeight * Aspect, ny * HalfHeight, 1));
		}

		/// <summary>Pixels from the bottom left, and the distance in front of the camera as z.</summary>
		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			float nx, ny;
			if (orthographic)
			{
				nx = local.x / (orthographicSize * Aspect);
				ny = local.y / orthographicSize;
			}
			else
			{
				nx = local.x / (local.z * HalfHeight * Aspect);
				ny = local.y / (local.z * HalfHeight);
			}
			return new Vector3((nx + 1) / 2 * Screen.width, (ny + 1) / 2 * Screen.height, local.z);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public bool useGravity = true;
	}

	[Serializable]
	public class Material
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2(1, 1);
		/// <summary>
		/// The property name is ignored, so any texture property changes the main texture's offset;
		/// SetTextureScale ignores it the same way. Unity sets the named property.
		/// </summary>
		public void SetTextureOffset(string propertyName, Vector2 offset) { mainTextureOffset = offset; }
		public void SetTextureScale(string propertyName, Vector2 scale) { mainTextureScale = scale; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }

	public class Texture : Object { }

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Material material = new Material();
	}

	public class GUITexture : Behaviour
	{
		public Color color = Color.white;
	}

	public class ParticleSystem : Component
	{
		public float time;
		public bool enableEmission = true;
		/// <summary>
		/// Both calls do nothing here, and enableEmission changes nothing. Unity plays, stops
		/// emitting or clears the particles.
		/// </summary>
		public void Play() { }
		public void Clear() { }
	}
}
