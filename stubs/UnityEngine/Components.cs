// Stand-in for the Unity engine's camera, animation, audio and rendering components. There is no renderer:
// art, meshes, materials and particles are blank placeholders that keep their settings. Animation keeps named
// clips with a length and plays them in time; an AudioSource prints a line when a sound plays.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, orthographicSize = 5f;
		public bool orthographic;
		public static Camera main => Engine.All<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.activeSelf && c.CompareTag("MainCamera"));
		public float aspect => (float)Screen.width / Screen.height;
		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;

		// The half-size of the view at distance 1 (perspective) or at any distance (orthographic).
		Vector2 HalfView => orthographic ? new Vector2(orthographicSize * aspect, orthographicSize)
			: new Vector2(Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad) * aspect,
				Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad));
		Vector2 Ndc(Vector3 p) => new Vector2(p.x / Screen.width * 2 - 1, p.y / Screen.height * 2 - 1);

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector2 n = Ndc(position), h = HalfView;
			if (orthographic) return new Ray(transform.TransformPoint(new Vector3(n.x * h.x, n.y * h.y, 0)), transform.forward);
			return new Ray(transform.position, transform.rotation * new Vector3(n.x * h.x, n.y * h.y, 1));
		}
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Vector2 h = HalfView;
			float sx = orthographic ? h.x : h.x * l.z, sy = orthographic ? h.y : h.y * l.z;
			return new Vector3((l.x / sx + 1) * 0.5f * Screen.width, (l.y / sy + 1) * 0.5f * Screen.height, l.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector2 n = Ndc(position), h = HalfView;
			float z = position.z, sx = orthographic ? h.x : h.x * z, sy = orthographic ? h.y : h.y * z;
			return transform.position + transform.rotation * new Vector3(n.x * sx, n.y * sy, z);
		}
	}

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationClip : Object
	{
		public float length = 1f;
	}

	public class AnimationState
	{
		public string name;
		public float length = 1f, speed = 1f, time;
		public WrapMode wrapMode;
		public bool enabled;
		public int layer;
		/// <summary>
		/// The transform is ignored in this stub, so the state keeps applying to the whole object;
		/// Unity limits the state to that transform and its children.
		/// </summary>
		public void AddMixingTransform(Transform mix) { }
		public float normalizedTime { get => length > 0 ? time / length : 0; set => time = value * length; }
	}

	public class Animation : Behaviour, IEnumerable
	{
		/// <summary>Default length of a clip that the scene gives none for.</summary>
		public const float DefaultClipLength = 1f;
		public WrapMode wrapMode;
		public AnimationClip clip;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				if (name == null) return null;
				// An unknown name gets a new state with the default length in this stub, where
				// Unity gives null.
				if (!states.TryGetValue(name, out AnimationState s))
					states[name] = s = new AnimationState { name = name, length = DefaultClipLength };
				return s;
			}
		}
		/// <summary>Gives a clip its length, as the scene's clip would.</summary>
		public void AddClip(string name, float length) => this[name].length = length;
		public IEnumerator GetEnumerator() => states.Values.ToList().GetEnumerator();
		internal void CopyStates(Animation src)
		{
			states = src.states.ToDictionary(kv => kv.Key, kv => new AnimationState
			{ name = kv.Value.name, length = kv.Value.length, speed = kv.Value.speed, wrapMode = kv.Value.wrapMode, layer = kv.Value.layer });
		}

		WrapMode Mode(AnimationState s) => s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode != WrapMode.Default ? wrapMode : WrapMode.Once;

		public bool Play() => clip != null && Play(clip.name);
		public bool Play(string name) => Play(name, PlayMode.StopSameLayer);
		/// <summary>
		/// Returns true even for a name that no clip was added under, where Unity returns false.
		/// </summary>
		public bool Play(string name, PlayMode mode)
		{
			AnimationState s = this[name];
			foreach (AnimationState o in states.Values) if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) o.enabled = false;
			if (!s.enabled) s.time = 0;
			s.enabled = true;
			return true;
		}
		public void CrossFade(string name) => Play(name);
		/// <summary>
		/// The fade length is ignored here: the clip starts at once and the others on its layer
		/// stop at once, while Unity blends between them over that time.
		/// </summary>
		public void CrossFade(string name, float fadeLength) => Play(name);
		public void CrossFade(string name, float fadeLength, PlayMode mode) => Play(name, mode);
		public void Stop() { foreach (AnimationState s in states.Values) { s.enabled = false; s.time = 0; } }
		public void Stop(string name) { AnimationState s = this[name]; s.enabled = false; s.time = 0; }
		public void Rewind() { foreach (AnimationState s in states.Values) s.time = 0; }
		public void Rewind(string name) => this[name].time = 0;
		/// <summary>
		/// Does nothing in this stub; Unity applies the current states to the object right away.
		/// </summary>
		public void Sample() { }
		public bool IsPlaying(string name) => name != null && states.TryGetValue(name, out AnimationState s) && s.enabled;
		public bool isPlaying => states.Values.Any(s => s.enabled);

		internal static void StepAll(float dt)
		{
			foreach (Animation a in Engine.All<Animation>())
			{
				if (!a.enabled || !a.gameObject.activeSelf) continue;
				foreach (AnimationState s in a.states.Values)
				{
					if (!s.enabled) continue;
					s.time += dt * s.speed;
					WrapMode m = a.Mode(s);
					if (m == WrapMode.Once && (s.speed >= 0 ? s.time >= s.length : s.time <= 0))
					{
						s.enabled = false;
						s.time = 0;
					}
					else if (m == WrapMode.ClampForever) s.time = Mathf.Clamp(s.time, 0, s.length);
				}
			}
		}
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop, playOnAwake = true, mute;
		float playingFor = -1f;
		public bool isPlaying => playingFor >= 0;

		public void Play()
		{
			playingFor = 0;
			Engine.Print("[sound] " + gameObject.name + ": " + (clip ? clip.name : "(no clip)") + " vol " + volume.ToString("0.##", CultureInfo.InvariantCulture) + (loop ? " loop" : ""));
		}
		public void Stop() => playingFor = -1f;
		public void PlayOneShot(AudioClip oneShot) => PlayOneShot(oneShot, 1f);
		public void PlayOneShot(AudioClip oneShot, float volumeScale) =>
			Engine.Print("[sound] " + gameObject.name + ": " + (oneShot ? oneShot.name : "(no clip)") + " vol " + (volume * volumeScale).ToString("0.##", CultureInfo.InvariantCulture));

		internal static void StepAll(float dt)
		{
			foreach (AudioSource s in Engine.All<AudioSource>())
				if (s.isPlaying && !s.loop && (s.playingFor += dt * Mathf.Abs(s.pitch)) >= (s.clip ? s.clip.length : 0)) s.playingFor = -1f;
		}
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Mesh : Object { }
	public class Shader : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Material() { }
		public Material(Material source) { color = source.color; mainTexture = source.mainTexture; name = source.name; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		public Material material
		{
			get => sharedMaterial ??= new Material { name = gameObject.name };
			set => sharedMaterial = value;
		}
		/// <summary>
		/// Holds at most one material here; Unity keeps one per material slot.
		/// </summary>
		public Material[] materials { get => new[] { material }; set => material = value.Length > 0 ? value[0] : null; }
		/// <summary>
		/// Uses the collider's bounds, or else a box at the position sized by the scale, where
		/// Unity uses the rendered mesh.
		/// </summary>
		public Bounds bounds => collider ? collider.bounds : new Bounds(transform.position, transform.lossyScale);
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];
		public float startWidth, endWidth;
		public void SetPosition(int index, Vector3 position)
		{
			if (index >= positions.Length) Array.Resize(ref positions, index + 1);
			positions[index] = position;
		}
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	}

	public class ParticleSystem : Component
	{
		public float emissionRate = 10f;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Play(bool withChildren) => isPlaying = true;
		public void Stop() => isPlaying = false;
	}
}
