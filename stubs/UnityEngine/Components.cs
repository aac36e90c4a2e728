// Stand-in for the Unity engine's components (plain, no rendering, no physics solver): box colliders and triggers,
// raycasts, rigidbodies moved by velocity and gravity, camera rays, renderers and materials, lights, animation
// states with events, audio sources.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float d) => origin + direction * d;
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform => collider != null ? collider.transform : null;
	}

	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Player", "RagDoll", "DontCollide" };
		public int value;
		public static implicit operator int(LayerMask m) => m.value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
		public static int NameToLayer(string name) => Array.IndexOf(names, name);
		public static string LayerToName(int layer) => layer >= 0 && layer < names.Length ? names[layer] ?? "" : "";
	}

	/// <summary>An axis-aligned box: centre and size in local units, scaled by the transform chain (rotation ignored).</summary>
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public Vector3 worldCenter => transform.position + Vector3.Scale(center, transform.lossyScale);
		public Vector3 worldSize { get { Vector3 s = Vector3.Scale(size, transform.lossyScale); return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); } }
		/// <summary>The world box's lower and upper corners.</summary>
		internal (Vector3 min, Vector3 max) Bounds()
		{
			Vector3 c = worldCenter, half = worldSize / 2;
			return (c - half, c + half);
		}
		internal Component Body()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				Component b = t.GetComponent<Rigidbody>();
				if (b == null) b = t.GetComponent<CharacterController>();
				if (b != null) return b;
			}
			return null;
		}
	}

	/// <summary>Moves by Move(); the ground is the plane y = 0.</summary>
	public class CharacterController : Collider
	{
		public bool isGrounded { get; private set; }
		/// <summary>
		/// Only the y = 0 plane stops this motion here: other colliders never block it and Sides or
		/// Above never come back, whereas Unity's CharacterController slides along colliders and
		/// flags each side it touched.
		/// </summary>
		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 p = transform.position + motion;
			isGrounded = p.y <= 0;
			if (isGrounded) p.y = 0;
			transform.position = p;
			return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
		}
	}

	public sealed class Rigidbody : Component
	{
		/// <summary>
		/// angularVelocity is kept but never turns the body here; Unity rotates the body by it
		/// every physics step.
		/// </summary>
		public Vector3 velocity, angularVelocity;
		public bool isKinematic, useGravity = true;
		public float mass = 1;
		/// <summary>
		/// Changes velocity at once, as one fixed step of ForceMode.Force, with no mode argument;
		/// Unity queues the force for the next physics step and has other modes too.
		/// </summary>
		public void AddForce(Vector3 force) { velocity += force * (Time.fixedDeltaTime / mass); }
	}

	public class Physics
	{
		public const int DefaultRaycastLayers = ~4;
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<int> ignored = new HashSet<int>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

#pragma warning disable CA2255
		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Init() { EngineHost.FixedStepHook = Simulate; }

		static int Key(int a, int b) => Math.Min(a, b) * 32 + Math.Max(a, b);
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			if (ignore) ignored.Add(Key(layer1, layer2)); else ignored.Remove(Key(layer1, layer2));
		}
		public static bool GetIgnoreLayerCollision(int layer1, int layer2) => ignored.Contains(Key(layer1, layer2));

		/// <summary>One fixed step: move free bodies, then send trigger enter/exit for boxes that started/stopped overlapping.</summary>
		public static void Simulate(float dt)
		{
			foreach (Rigidbody rb in EngineHost.AllComponents<Rigidbody>().ToList())
			{
				if (rb.isKinematic) continue;
				if (rb.useGravity) rb.velocity += gravity * dt;
				rb.transform.position += rb.velocity * dt;
			}
			var cs = EngineHost.AllComponents<Collider>().Where(c => c.enabled)
				.Select(c => { var (min, max) = c.Bounds(); return (c, min, max, body: c.Body()); }).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cs.Count; i++)
				for (int j = i + 1; j < cs.Count; j++)
				{
					var a = cs[i]; var b = cs[j];
					if (!(a.c.isTrigger || b.c.isTrigger) || (a.body == null && b.body == null) || ReferenceEquals(a.body, b.body)
						|| a.c.gameObject == b.c.gameObject || GetIgnoreLayerCollision(a.c.gameObject.layer, b.c.gameObject.layer)) continue;
					if (a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z)
						now.Add(a.c.GetInstanceID() < b.c.GetInstanceID() ? (a.c, b.c) : (b.c, a.c));
				}
			var live = new HashSet<Collider>(cs.Select(x => x.c));
			var before = touching;
			touching = now;
			foreach (var p in now) if (!before.Contains(p)) Send("OnTriggerEnter", p.Item1, p.Item2);
			foreach (var p in before) if (!now.Contains(p) && live.Contains(p.Item1) && live.Contains(p.Item2)) Send("OnTriggerExit", p.Item1, p.Item2);
		}
		static void Send(string msg, Collider a, Collider b)
		{
			if (a && b) a.gameObject.SendMessage(msg, b, SendMessageOptions.DontRequireReceiver);
			if (a && b) b.gameObject.SendMessage(msg, a, SendMessageOptions.DontRequireReceiver);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
			=> Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
			=> Raycast(origin, direction, out _, maxDistance, layerMask);
		/// <summary>Nearest enabled box collider on a layer in the mask that the ray enters within maxDistance.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = default;
			Vector3 d = direction.normalized;
			float best = maxDistance;
			foreach (Collider c in EngineHost.AllComponents<Collider>())
			{
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				var (lo, hi) = c.Bounds();
				// t0 starts at 0, so a box that contains the origin is hit at distance 0; Unity's
				// raycast does not detect colliders the origin lies inside.
				float t0 = 0, t1 = best;
				if (Slab(origin.x, d.x, lo.x, hi.x, ref t0, ref t1) && Slab(origin.y, d.y, lo.y, hi.y, ref t0, ref t1) && Slab(origin.z, d.z, lo.z, hi.z, ref t0, ref t1))
				{
					best = t0;
					hitInfo = new RaycastHit { collider = c, point = origin + d * t0, distance = t0 };
				}
			}
			return hitInfo.collider != null;
		}
		static bool Slab(float o, float d, float lo, float hi, ref float t0, ref float t1)
		{
			if (Math.Abs(d) < 1e-9f) return o >= lo && o <= hi;
			float a = (lo - o) / d, b = (hi - o) / d;
			if (a > b) (a, b) = (b, a);
			t0 = Math.Max(t0, a); t1 = Math.Min(t1, b);
			return t0 <= t1;
		}
	}

	/// <summary>A perspective camera looking along its transform's forward.</summary>
	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000;
		public static Camera main => EngineHost.AllComponents<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");
		// The camera now rendering; set only in rendering callbacks, which nothing here runs, so null in Update.
		public static Camera current => null;
		// Camera-space point at depth 1 under a screen position.
		Vector3 Local(Vector3 p)
		{
			float h = Screen.height / 2f, k = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) / h;
			return new Vector3((p.x - Screen.width / 2f) * k, (p.y - h) * k, 1);
		}
		/// <summary>
		/// This ray starts at the camera's position, where Unity's starts on the near clip plane.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 pos) => new Ray(transform.position, transform.rotation * Local(pos));
		public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + transform.rotation * (Local(position) * position.z);
	}

	public class Texture : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Texture mainTexture;
		public Material(string name) { this.name = name; }
		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			colors = new Dictionary<string, Color>(source.colors);
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public void SetColor(string name, Color value) { colors[name] = value; }
		public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : Color.white;
		public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
		public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out Vector2 v) ? v : Vector2.zero;
	}

	/// <summary>Holds shared materials; reading material/materials gives this renderer its own copies first.</summary>
	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		Material[] mats = new Material[0];
		bool own;
		void Own()
		{
			if (own) return;
			own = true;
			if (mats.Length == 0) mats = new[] { new Material("Default-Material") };
			for (int i = 0; i < mats.Length; i++) if (mats[i] != null) mats[i] = new Material(mats[i]) { name = mats[i].name + " (Instance)" };
		}
		public Material sharedMaterial { get => mats.Length > 0 ? mats[0] : null; set { mats = new[] { value }; own = false; } }
		public Material[] sharedMaterials { get => (Material[])mats.Clone(); set { mats = (Material[])value.Clone(); own = false; } }
		public Material material { get { Own(); return mats[0]; } set { mats = new[] { value }; own = true; } }
		public Material[] materials { get { Own(); return (Material[])mats.Clone(); } set { mats = (Material[])value.Clone(); own = true; } }
		internal override void OnCloned() { mats = (Material[])mats.Clone(); own = false; }
	}

	public class MeshRenderer : Renderer { }

	public sealed class Light : Behaviour
	{
		public float intensity = 1;
		public Color color = Color.white;
	}

	public sealed class RenderSettings : Object
	{
		public static Material skybox;
	}

	public sealed class AnimationEvent
	{
		public string functionName;
		public float time;
	}

	public sealed class AnimationClip : Object
	{
		public float length = 1;
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
		public AnimationEvent[] animationEvents => events.ToArray();
		public void AddEvent(AnimationEvent evt) { events.Add(evt); }
	}

	public sealed class AnimationState
	{
		public string name;
		public float time;
		public int layer;
		public bool enabled;
		public WrapMode wrapMode;
		public AnimationClip clip;
		public float length => clip.length;
		internal AnimationState Copy() => (AnimationState)MemberwiseClone();
	}

	/// <summary>Plays named states (1 s long unless AddClip says otherwise) in scaled time; Play/CrossFade stop the
	/// other states of the same layer. An event fires when the state's time passes the event's time.</summary>
	public sealed class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationState current;
		public WrapMode wrapMode;

		public AnimationState this[string name]
		{
			get
			{
				// An unknown name makes a new one-second state here, where Unity's indexer gives
				// null; so Play accepts any name, while Unity's returns false when there is no
				// such animation.
				if (!states.TryGetValue(name, out AnimationState s))
					states[name] = s = new AnimationState { name = name, clip = new AnimationClip { name = name } };
				return s;
			}
		}
		public void AddClip(string name, float length) { this[name].clip.length = length; }
		public AnimationClip clip => current != null && current.enabled ? current.clip : null;
		public bool isPlaying => states.Values.Any(s => s.enabled);
		public bool IsPlaying(string name) => states.TryGetValue(name, out AnimationState s) && s.enabled;

		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			foreach (AnimationState o in states.Values) if (o != s && o.layer == s.layer) Halt(o);
			if (!s.enabled) { s.enabled = true; s.wrapMode = wrapMode; }
			current = s;
			return true;
		}
		/// <summary>
		/// fadeLength is ignored and the switch is instant; Unity blends the weights over
		/// fadeLength seconds.
		/// </summary>
		public void CrossFade(string animation, float fadeLength = 0.3f) { Play(animation); }
		public void Stop(string name) { if (states.TryGetValue(name, out AnimationState s)) Halt(s); }
		public void Stop() { foreach (AnimationState s in states.Values) Halt(s); }
		static void Halt(AnimationState s) { s.enabled = false; s.time = 0; }

		internal override void EngineTick()
		{
			if (!enabled) return;
			foreach (AnimationState s in states.Values.Where(x => x.enabled).ToList())
			{
				float len = s.length, t = s.time + Time.deltaTime;
				// PingPong restarts from 0 each cycle here, just like Loop; Unity plays it forward
				// and then backward.
				if ((s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong) && len > 0)
				{
					while (t >= len) { Fire(s, s.time, len); s.time = 0; t -= len; }
					Fire(s, s.time, t); s.time = t;
				}
				else
				{
					Fire(s, s.time, t);
					if (t < len) s.time = t;
					else if (s.wrapMode == WrapMode.ClampForever) s.time = len;
					else Halt(s);
				}
			}
		}
		void Fire(AnimationState s, float from, float to)
		{
			foreach (AnimationEvent e in s.clip.events.ToList())
				if (e.time >= from && e.time < to && this) gameObject.SendMessage(e.functionName, SendMessageOptions.DontRequireReceiver);
		}
		internal override void OnCloned()
		{
			states = states.ToDictionary(p => p.Key, p => p.Value.Copy());
			if (current != null) current = states[current.name];
		}
	}

	public sealed class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length = 1) { this.name = name; this.length = length; }
	}

	/// <summary>Keeps clip, loop, volume and playing state; a clip plays for its length in unscaled time.</summary>
	public sealed class AudioSource : Behaviour
	{
		public static List<string> Played = new List<string>();
		public AudioClip clip;
		public bool loop;
		public float volume = 1, time, pitch = 1;
		public bool isPlaying { get; private set; }
		public void PlayOneShot(AudioClip clip) { Played.Add(clip.name + " at pitch " + pitch.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		public void Play() { time = 0; isPlaying = clip != null; }
		public void Pause() { isPlaying = false; }
		public void UnPause() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; time = 0; }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1) { Played.Add(clip != null ? clip.name : null); }
		internal override void EngineTick()
		{
			if (!isPlaying || !enabled) return;
			// Time runs at the real rate whatever the pitch; in Unity a pitch of 2 plays the clip
			// twice as fast.
			time += Time.unscaledDeltaTime;
			if (time < clip.length) return;
			if (loop && clip.length > 0) time %= clip.length; else Stop();
		}
	}

	public class Gizmos
	{
		public static Color color;
		/// <summary>
		/// Draws nothing; Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
}
