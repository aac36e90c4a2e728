// Stand-in for the Unity engine (plain, no rendering): the frame loop (EngineHost), Time, Application, Screen,
// PlayerPrefs (a text file) and Input (fed by the host: keys, touches, the mouse).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>The host's handle on the engine: steps frames, builds and loads scenes.</summary>
	public static class EngineHost
	{
		public static float FrameStep = 0.02f;
		public static bool Loading { get; private set; }
		public static Action<int> SceneBuilder;
		public static bool QuitRequested;
		/// <summary>Run at the start of every fixed step with the step length (engine-components: Physics.Simulate).</summary>
		internal static Action<float> FixedStepHook;

		internal const double Eps = 1e-4;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> comps = new List<Component>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<(Object obj, double due)> destroyQueue = new List<(Object, double)>();
		internal static int pendingLevel = -1;
		static double fixedAcc;

		internal sealed class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public double due;
			public float rate;
			public bool cancelled;
		}

		public static void Step() => Step(FrameStep);

		/// <summary>One frame of dt unscaled seconds.</summary>
		public static void Step(float dt)
		{
			Input.BeginFrame(Time.frameCount + 1);
			Compact();
			// Start runs at the time the component came to be (before this frame's time passes).
			foreach (var mb in behaviours.ToArray()) if (!mb.started && Eligible(mb)) mb.RunStart();

			double d = (double)(decimal)dt, sd = d * Time.timeScale;
			Time.frameCount++;
			Time.ut += d;
			Time.unscaledDeltaTime = dt;
			Time.t += sd;
			Time.deltaTime = (float)sd;

			fixedAcc += sd;
			double fd = (double)(decimal)Time.fixedDeltaTime;
			while (fd > 0 && fixedAcc + 1e-9 >= fd)
			{
				fixedAcc -= fd;
				Time.deltaTime = (float)fd;
				if (FixedStepHook != null)
					try { FixedStepHook((float)fd); }
					catch (Exception e) { Reflect.LogException(e); }
				Phase(Life.FixedUpdate, false);
			}
			Time.deltaTime = (float)sd;

			Phase(Life.Update, true);
			RunInvokes();
			foreach (var c in routines.ToArray()) if (c.Due) c.Advance();
			routines.RemoveAll(c => c.done);
			foreach (var c in comps.ToArray())
				if (!c.destroyed && c.go.activeInHierarchy)
					try { c.EngineTick(); }
					catch (Exception e) { Reflect.LogException(e); }
			Phase(Life.LateUpdate, false);

			var due = destroyQueue.FindAll(x => x.due <= Time.t + Eps);
			destroyQueue.RemoveAll(x => x.due <= Time.t + Eps);
			foreach (var x in due) Object.DestroyNow(x.obj);
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				pendingLevel = -1;
				LoadScene(level);
			}
			Input.EndFrame();
		}

		/// <summary>Frames of FrameStep until that much unscaled time has passed.</summary>
		public static void Run(float seconds)
		{
			double end = Time.ut + seconds;
			while (Time.ut + FrameStep * 0.5 < end) Step();
		}

		static bool Eligible(MonoBehaviour mb) => !mb.destroyed && mb.awoken && mb.on && mb.go.activeInHierarchy;

		static void Phase(Life which, bool startFirst)
		{
			foreach (var mb in behaviours.ToArray())
			{
				if (mb.Lifecycle[(int)which] == null && (mb.started || !startFirst)) continue;
				if (!Eligible(mb)) continue;
				if (!mb.started)
				{
					if (!startFirst) continue;
					mb.RunStart();
					if (!Eligible(mb)) continue;
				}
				mb.CallLife(which);
			}
		}

		static void RunInvokes()
		{
			foreach (var i in invokes.ToArray())
			{
				if (i.cancelled || i.owner.destroyed) { i.cancelled = true; continue; }
				if (Time.t + Eps < i.due) continue;
				if (i.rate > 0) i.due += i.rate;
				else i.cancelled = true;
				var m = Reflect.Receiver(i.owner.GetType(), i.method, null, false);
				if (m == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
				else Reflect.Call(i.owner, m, null);
			}
			invokes.RemoveAll(i => i.cancelled);
		}

		static void Compact()
		{
			objects.RemoveAll(o => o.destroyed);
			comps.RemoveAll(c => c.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
		}

		static void DestroyAll()
		{
			for (int pass = 0; pass < 10 && objects.Exists(o => !o.destroyed); pass++)
				foreach (var g in objects.ToArray())
					if (!g.destroyed && g.transform.par == null) Object.DestroyNow(g);
			Compact();
			destroyQueue.Clear();
		}

		/// <summary>Destroys every object at once; time, input and timeScale back to the start.</summary>
		public static void Reset()
		{
			Loading = false;
			DestroyAll();
			routines.Clear();
			invokes.Clear();
			pendingLevel = -1;
			fixedAcc = 0;
			Time.t = Time.ut = 0;
			Time.deltaTime = Time.unscaledDeltaTime = 0;
			Time.frameCount = 0;
			Time.timeScale = 1;
			Input.Clear();
			QuitRequested = false;
			Application.loadedLevel = 0;
		}

		/// <summary>Between BeginScene and EndScene, new components wait for EndScene to get Awake/OnEnable.</summary>
		public static void BeginScene() => Loading = true;
		public static void EndScene()
		{
			Loading = false;
			foreach (var mb in behaviours.ToArray()) if (!mb.awoken) mb.Activate();
		}

		/// <summary>Destroys every object and builds scene i through SceneBuilder.</summary>
		public static void LoadScene(int i)
		{
			DestroyAll();
			Application.loadedLevel = i;
			BeginScene();
			try { SceneBuilder?.Invoke(i); }
			finally { EndScene(); }
		}

		public static IEnumerable<GameObject> AllGameObjects() => objects.FindAll(o => !o.destroyed);
		public static IEnumerable<T> AllComponents<T>()
		{
			var list = new List<T>();
			foreach (var c in comps) if (!c.destroyed && c is T t && c.go.activeInHierarchy) list.Add(t);
			return list;
		}
	}

	public class Time
	{
		internal static double t, ut;
		public static float time => (float)t;
		public static float unscaledTime => (float)ut;
		/// <summary>
		/// realtimeSinceStartup returns the stepped unscaled time, so it only advances when the
		/// host steps frames, unlike Unity, where it follows the real clock.
		/// </summary>
		public static float realtimeSinceStartup => (float)ut;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1;
		public static int frameCount { get; internal set; }
	}

	public sealed class Application
	{
		public static int loadedLevel { get; internal set; }
		public static bool isPlaying => true;
		/// <summary>The host builds that scene at the end of the frame.</summary>
		public static void LoadLevel(int index) => EngineHost.pendingLevel = index;
		/// <summary>
		/// Quit only sets EngineHost.QuitRequested and frames keep running, unlike Unity, where a
		/// built player closes.
		/// </summary>
		public static void Quit() => EngineHost.QuitRequested = true;
	}

	public sealed class Screen
	{
		/// <summary>
		/// Width and height are fixed at 800 by 480 in fields any code can overwrite, unlike Unity,
		/// where they are read-only and report the actual window size.
		/// </summary>
		public static int width = 800;
		public static int height = 480;
	}

	/// <summary>Ints, floats and strings kept in a text file (one "type TAB key TAB value" a line), written on every change.</summary>
	public sealed class PlayerPrefs
	{
		static string path = "playerprefs.txt";
		static Dictionary<string, object> data;

		public static string FilePath { get => path; set { path = value; data = null; } }

		static Dictionary<string, object> D
		{
			get
			{
				if (data != null) return data;
				data = new Dictionary<string, object>();
				if (File.Exists(path))
					foreach (var line in File.ReadAllLines(path))
					{
						string[] p = line.Split('\t');
						if (p.Length != 3) continue;
						string k = Unescape(p[1]), v = Unescape(p[2]);
						var inv = CultureInfo.InvariantCulture;
						data[k] = p[0] == "i" ? int.Parse(v, inv) : p[0] == "f" ? float.Parse(v, inv) : v;
					}
				return data;
			}
		}

		public static void Save()
		{
			var sb = new StringBuilder();
			foreach (var kv in D)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
			}
			File.WriteAllText(path, sb.ToString());
		}
		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}

		public static int GetInt(string key, int defaultValue = 0) => D.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => D.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => D.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		/// <summary>
		/// Each setter rewrites the whole text file at once, unlike Unity, which keeps changes in
		/// memory until Save is called or the application quits.
		/// </summary>
		public static void SetInt(string key, int value) { D[key] = value; Save(); }
		public static void SetFloat(string key, float value) { D[key] = value; Save(); }
		public static void SetString(string key, string value) { D[key] = value ?? ""; Save(); }
		public static bool HasKey(string key) => D.ContainsKey(key);
		public static void DeleteKey(string key) { if (D.Remove(key)) Save(); }
		public static void DeleteAll() { D.Clear(); Save(); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
		public int tapCount { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt, Menu = 319,
		Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
	}

	/// <summary>Reads the state the host fed for this frame; PressKey/QueueTouch feed the coming frames.</summary>
	public class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly List<(int frame, Action act)> queue = new List<(int, Action)>();
		static readonly List<Touch> touchList = new List<Touch>();

		/// <summary>
		/// mousePosition changes only when a queued touch sets it through SetTouch, unlike Unity,
		/// which tracks the real pointer every frame.
		/// </summary>
		public static Vector3 mousePosition { get; private set; }
		public static Touch[] touches => touchList.ToArray();
		public static int touchCount => touchList.Count;
		public static Touch GetTouch(int index) => touchList[index];

		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);
		public static bool GetKey(string name) => held.Contains(KeyFromName(name));
		public static bool GetKeyDown(string name) => down.Contains(KeyFromName(name));
		public static bool GetKeyUp(string name) => up.Contains(KeyFromName(name));
		public static bool GetMouseButton(int button) => held.Contains(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonDown(int button) => down.Contains(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonUp(int button) => up.Contains(KeyCode.Mouse0 + button);
		public static bool GetButton(string buttonName) => Button(buttonName, held);
		public static bool GetButtonDown(string buttonName) => Button(buttonName, down);
		public static bool GetButtonUp(string buttonName) => Button(buttonName, up);
		static bool Button(string name, HashSet<KeyCode> set)
		{
			// Only Jump and Fire1 are known and any other name throws, so buttons from Unity's
			// default Input Manager such as Fire2, Submit or Cancel fail here, while Unity reads
			// them.
			switch (name)
			{
				case "Jump": return set.Contains(KeyCode.Space);
				case "Fire1": return set.Contains(KeyCode.Mouse0) || set.Contains(KeyCode.LeftControl);
				default: throw new ArgumentException("Input Button " + name + " is not setup.");
			}
		}

		/// <summary>A KeyCode name ("Space", "LeftShift") or a key name ("space", "q", "1", "left shift", "up").</summary>
		public static KeyCode KeyFromName(string name)
		{
			string s = name.Trim().ToLowerInvariant();
			if (s.Length == 1 && s[0] >= 'a' && s[0] <= 'z') return KeyCode.A + (s[0] - 'a');
			if (s.Length == 1 && s[0] >= '0' && s[0] <= '9') return KeyCode.Alpha0 + (s[0] - '0');
			if (s == "up" || s == "down" || s == "left" || s == "right") s += "arrow";
			if (s == "enter") s = "return";
			s = s.Replace(" ", "").Replace("ctrl", "control");
			if (Enum.TryParse(s, true, out KeyCode k) && !char.IsDigit(s[0])) return k;
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}

		static void At(int frame, Action act) => queue.Add((frame, act));

		/// <summary>Down in the coming frame, up after `frames` frames (one: in the frame after).</summary>
		public static void PressKey(KeyCode key, int frames = 1)
		{
			int f = Time.frameCount;
			At(f + 1, () => { held.Add(key); down.Add(key); });
			At(f + 1 + frames, () => { held.Remove(key); up.Add(key); });
		}
		public static void PressKey(string name) => PressKey(KeyFromName(name));

		/// <summary>A finger (and the left mouse button): Began at from, Moved to `to` the frame after, Ended the frame after that.</summary>
		public static void QueueTouch(Vector2 from, Vector2 to)
		{
			int f = Time.frameCount, id = 0;
			At(f + 1, () =>
			{
				while (touchList.Exists(t => t.fingerId == id)) id++;
				SetTouch(id, from, Vector2.zero, TouchPhase.Began);
				held.Add(KeyCode.Mouse0);
				down.Add(KeyCode.Mouse0);
			});
			At(f + 2, () => SetTouch(id, to, to - from, TouchPhase.Moved));
			At(f + 3, () =>
			{
				SetTouch(id, to, Vector2.zero, TouchPhase.Ended);
				held.Remove(KeyCode.Mouse0);
				up.Add(KeyCode.Mouse0);
			});
		}
		static void SetTouch(int id, Vector2 pos, Vector2 delta, TouchPhase phase)
		{
			var t = new Touch { fingerId = id, position = pos, deltaPosition = delta, phase = phase, tapCount = 1 };
			int i = touchList.FindIndex(x => x.fingerId == id);
			if (i < 0) touchList.Add(t); else touchList[i] = t;
			mousePosition = pos;
		}

		public static void Clear()
		{
			held.Clear(); down.Clear(); up.Clear(); queue.Clear(); touchList.Clear();
			mousePosition = Vector3.zero;
		}

		internal static void BeginFrame(int frame)
		{
			var now = queue.FindAll(q => q.frame <= frame);
			queue.RemoveAll(q => q.frame <= frame);
			foreach (var q in now) q.act();
		}
		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
			touchList.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < touchList.Count; i++)
			{
				Touch t = touchList[i];
				t.phase = TouchPhase.Stationary;
				t.deltaPosition = Vector2.zero;
				touchList[i] = t;
			}
		}
	}
}
