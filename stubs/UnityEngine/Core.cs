// Stand-in for the Unity engine (plain, no rendering): Object, GameObject, Component, Behaviour, MonoBehaviour
// (lifecycle, messages, coroutines, invokes), Transform, yield instructions and Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform { }
}

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public class Object
	{
		static int lastId;
		internal bool destroyed;
		internal int id = ++lastId;
		string objName = "";

		public virtual string name { get => objName; set => objName = value; }
		public int GetInstanceID() => id;
		public override string ToString() => name + " (" + GetType().FullName + ")";
		public override int GetHashCode() => id;
		public override bool Equals(object o) => o == null ? !Alive(this) : o is Object x && this == x;

		static bool Alive(Object o) => (object)o != null && !o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool la = Alive(a), lb = Alive(b);
			return la && lb ? ReferenceEquals(a, b) : !la && !lb;
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);

		/// <summary>Destroyed at the end of the frame in which t (scaled) seconds have passed.</summary>
		public static void Destroy(Object obj, float t = 0)
		{
			if (Alive(obj)) EngineHost.destroyQueue.Add((obj, Time.t + t));
		}
		public static void DestroyImmediate(Object obj) => DestroyNow(obj);

		internal static void DestroyNow(Object o)
		{
			if (!Alive(o)) return;
			switch (o)
			{
				case GameObject g:
					foreach (var c in g.components.ToArray()) if (!(c is Transform)) Kill(c);
					foreach (var ch in g.transform.children.ToArray()) DestroyNow(ch.go);
					g.transform.par?.children.Remove(g.transform);
					g.transform.par = null;
					g.transform.destroyed = true;
					g.destroyed = true;
					break;
				case Transform t:
					Debug.LogError("Can't destroy Transform component of '" + t.name + "'.");
					break;
				case Component c:
					Kill(c);
					c.go.components.Remove(c);
					break;
				default:
					o.destroyed = true;
					break;
			}
		}
		static void Kill(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				mb.StopAllCoroutines();
				if (mb.enabledCalled) { mb.enabledCalled = false; mb.CallLife(Life.OnDisable); }
				if (mb.awoken) mb.CallLife(Life.OnDestroy);
			}
			c.destroyed = true;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object clone = Instantiate(original);
			Transform t = (clone as GameObject)?.transform ?? (clone as Component)?.transform;
			if (t != null) { t.position = position; t.rotation = rotation; }
			return clone;
		}

		/// <summary>Clones a GameObject's (or a component's GameObject's) whole hierarchy; references to objects
		/// inside the hierarchy point at their clones. Other objects are copied member by member.</summary>
		public static Object Instantiate(Object original)
		{
			GameObject src = original as GameObject ?? (original as Component)?.go;
			if (src == null)
			{
				// Other objects get a shallow copy here, so the clone shares arrays, lists and
				// other reference fields with its original; Unity's Instantiate copies such
				// objects through serialization, giving the clone its own serialized lists and
				// arrays.
				var copy = (Object)original.MemberwiseClone();
				copy.id = ++lastId;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CloneTree(src, null, map);
			root.name = src.name + "(Clone)";
			root.transform.lp = src.transform.position;
			root.transform.lr = src.transform.rotation;
			foreach (var kv in map)
				if (kv.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)kv.Value, map);
			foreach (var v in map.Values) if (v is Component c) c.OnCloned();
			if (root.activeInHierarchy) root.Cascade(true);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(src.name) { tag = src.tag, layer = src.layer, active = src.active };
			Transform t = g.transform, st = src.transform;
			t.lp = st.lp; t.lr = st.lr; t.ls = st.ls;
			if (parent != null) { t.par = parent; parent.children.Add(t); }
			map[src] = g;
			map[st] = t;
			foreach (var c in src.components)
			{
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				if (c is Behaviour b) ((Behaviour)n).on = b.on;
				g.Attach(n);
				map[c] = n;
			}
			foreach (var ch in st.children) CloneTree(ch.go, t, map);
			return g;
		}

		static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();
		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			Type type = src.GetType();
			if (!fieldCache.TryGetValue(type, out var fields))
			{
				fields = new List<FieldInfo>();
				for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					fields.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
				fieldCache[type] = fields;
			}
			foreach (var f in fields) f.SetValue(dst, Remap(f.GetValue(src), map));
		}

		// Objects inside the clone map to their clones; arrays and List<T> get new containers (elements remapped).
		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (v is Array a && a.Rank == 1)
			{
				var n = (Array)a.Clone();
				if (!a.GetType().GetElementType().IsValueType)
					for (int i = 0; i < n.Length; i++)
						if (n.GetValue(i) is Object eo && map.TryGetValue(eo, out var m1)) n.SetValue(m1, i);
				return n;
			}
			Type type = v?.GetType();
			if (type != null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var n = (IList)Activator.CreateInstance(type);
				foreach (var e in (IList)v) n.Add(e is Object eo && map.TryGetValue(eo, out var m2) ? m2 : e);
				return n;
			}
			return v;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (var o in ActiveOfType(type)) return o;
			return null;
		}
		public static Object[] FindObjectsOfType(Type type) => new List<Object>(ActiveOfType(type)).ToArray();
		static IEnumerable<Object> ActiveOfType(Type type)
		{
			foreach (var g in EngineHost.objects)
			{
				if (g.destroyed || !g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) yield return g;
				foreach (var c in g.components) if (type.IsInstanceOfType(c)) yield return c;
			}
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			EngineHost.objects.Add(this);
		}

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
			EngineHost.comps.Add(c);
			if (c is MonoBehaviour mb) EngineHost.behaviours.Add(mb);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.par == null || transform.par.go.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Cascade(!was);
		}

		// This object's activeInHierarchy changed: Awake/OnEnable or OnDisable (and coroutines stop) down the tree.
		internal void Cascade(bool on)
		{
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour mb) { if (on) mb.Activate(); else mb.Deactivate(); }
			foreach (var ch in transform.children.ToArray())
				if (ch.go.active && !ch.go.destroyed) ch.go.Cascade(on);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (c is MonoBehaviour mb && activeInHierarchy) mb.Activate();
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (var c in components) if (c is T t) return t;
			return default;
		}
		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (var c in components) if (c is T t) list.Add(t);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			Collect(list, includeInactive, true);
			return list.Count > 0 ? list[0] : default;
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			Collect(list, includeInactive, false);
			return list.ToArray();
		}
		void Collect<T>(List<T> list, bool inactive, bool first)
		{
			if (!inactive && !activeInHierarchy) return;
			foreach (var c in components)
				if (c is T t) { list.Add(t); if (first) return; }
			foreach (var ch in transform.children)
			{
				ch.go.Collect(list, inactive, first);
				if (first && list.Count > 0) return;
			}
		}

		public void SendMessage(string methodName) => Send(methodName, null, false, SendMessageOptions.RequireReceiver, false);
		public void SendMessage(string methodName, object value) => Send(methodName, value, true, SendMessageOptions.RequireReceiver, false);
		public void SendMessage(string methodName, SendMessageOptions options) => Send(methodName, null, false, options, false);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => Send(methodName, value, true, options, false);
		public void BroadcastMessage(string methodName) => Send(methodName, null, false, SendMessageOptions.RequireReceiver, true);
		public void BroadcastMessage(string methodName, object value) => Send(methodName, value, true, SendMessageOptions.RequireReceiver, true);
		public void BroadcastMessage(string methodName, SendMessageOptions options) => Send(methodName, null, false, options, true);
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) => Send(methodName, value, true, options, true);

		void Send(string name, object value, bool hasValue, SendMessageOptions options, bool down)
		{
			if (!Deliver(name, value, hasValue, down) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}
		bool Deliver(string name, object value, bool hasValue, bool down)
		{
			if (!activeInHierarchy) return false;
			bool any = false;
			foreach (var c in components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || !mb.enabled || mb.destroyed) continue;
				MethodInfo m = Reflect.Receiver(mb.GetType(), name, value, hasValue);
				if (m == null) continue;
				any = true;
				object[] args = m.GetParameters().Length == 0 ? null : new[] { Reflect.Convert(value, m.GetParameters()[0].ParameterType) };
				if (Reflect.Call(mb, m, args) is IEnumerator e) mb.StartCoroutine(e);
			}
			if (down)
				foreach (var ch in transform.children.ToArray()) any |= ch.go.Deliver(name, value, hasValue, true);
			return any;
		}

		public static GameObject Find(string name)
		{
			// Trimming '/' means a leading slash does not require the top name to be a root here;
			// in Unity, Find("/Hand") matches only a Hand that has no parent.
			string[] parts = name.Trim('/').Split('/');
			foreach (var g in EngineHost.objects)
			{
				if (g.destroyed || g.name != parts[parts.Length - 1] || !g.activeInHierarchy) continue;
				Transform t = g.transform;
				int i = parts.Length - 2;
				for (; i >= 0 && (t = t.par) != null && t.name == parts[i]; i--) { }
				if (i < 0) return g;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (var g in EngineHost.objects) if (!g.destroyed && g.tag == tag && g.activeInHierarchy) return g;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag) =>
			EngineHost.objects.FindAll(g => !g.destroyed && g.tag == tag && g.activeInHierarchy).ToArray();
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go?.transform;
		public string tag { get => go.tag; set => go.tag = value; }
		public override string name { get => go?.name; set => go.name = value; }

		public T GetComponent<T>() => go.GetComponent<T>();
		public Component GetComponent(Type type) => go.GetComponent(type);
		public T[] GetComponents<T>() => go.GetComponents<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
		public void SendMessage(string methodName) => go.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
		public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => go.SendMessage(methodName, value, options);
		public void BroadcastMessage(string methodName) => go.BroadcastMessage(methodName);
		public void BroadcastMessage(string methodName, object value) => go.BroadcastMessage(methodName, value);
		public void BroadcastMessage(string methodName, SendMessageOptions options) => go.BroadcastMessage(methodName, options);
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) => go.BroadcastMessage(methodName, value, options);

		/// <summary>Once a frame (after Update, before LateUpdate) on every component of an active GameObject.</summary>
		internal virtual void EngineTick() { }
		/// <summary>On a fresh clone after its fields were copied from the original.</summary>
		internal virtual void OnCloned() { }
	}

	public class Behaviour : Component
	{
		internal bool on = true;
		public bool enabled
		{
			get => on;
			set { if (on != value) { on = value; OnEnabledChanged(); } }
		}
		public bool isActiveAndEnabled => on && go.activeInHierarchy;
		internal virtual void OnEnabledChanged() { }
	}

	internal enum Life { Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy }

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enabledCalled;
		MethodInfo[] life;
		internal MethodInfo[] Lifecycle => life ??= Reflect.LifeOf(GetType());

		public static void print(object message) => Debug.Log(message);

		internal object CallLife(Life which)
		{
			MethodInfo m = Lifecycle[(int)which];
			return m == null ? null : Reflect.Call(this, m, null);
		}

		// Awake once, then OnEnable when enabled; both wait while a scene is being built.
		internal void Activate()
		{
			if (destroyed || !go.activeInHierarchy || (!awoken && EngineHost.Loading)) return;
			if (!awoken) { awoken = true; CallLife(Life.Awake); }
			if (on && !enabledCalled && !destroyed && go.activeInHierarchy)
			{
				enabledCalled = true;
				CallLife(Life.OnEnable);
			}
		}
		internal void Deactivate()
		{
			StopAllCoroutines();
			if (enabledCalled) { enabledCalled = false; CallLife(Life.OnDisable); }
		}
		internal override void OnEnabledChanged()
		{
			if (destroyed || !awoken || !go.activeInHierarchy) return;
			if (on && !enabledCalled) { enabledCalled = true; CallLife(Life.OnEnable); }
			else if (!on && enabledCalled) { enabledCalled = false; CallLife(Life.OnDisable); }
		}
		internal void RunStart()
		{
			started = true;
			if (CallLife(Life.Start) is IEnumerator e) StartCoroutine(e);
		}

		/// <summary>Runs the routine to its first yield now; it goes on in later frames.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null || destroyed) return null;
			if (!go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = this };
			c.stack.Push(routine);
			EngineHost.routines.Add(c);
			c.Advance();
			return c;
		}
		public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
		public void StopAllCoroutines()
		{
			foreach (var c in EngineHost.routines) if (c.owner == (object)this) c.done = true;
		}

		public void Invoke(string methodName, float time) => AddInvoke(methodName, time, -1);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => AddInvoke(methodName, time, repeatRate);
		void AddInvoke(string methodName, float time, float rate) =>
			EngineHost.invokes.Add(new EngineHost.Invocation { owner = this, method = methodName, due = Time.t + time, rate = rate });
		public void CancelInvoke() => EngineHost.invokes.ForEach(i => { if (i.owner == (object)this) i.cancelled = true; });
		public void CancelInvoke(string methodName) =>
			EngineHost.invokes.ForEach(i => { if (i.owner == (object)this && i.method == methodName) i.cancelled = true; });
		public bool IsInvoking() => EngineHost.invokes.Exists(i => i.owner == (object)this && !i.cancelled);
		public bool IsInvoking(string methodName) =>
			EngineHost.invokes.Exists(i => i.owner == (object)this && !i.cancelled && i.method == methodName);
	}

	/// <summary>
	/// Empty here: no CreateInstance and no Awake, OnEnable or OnDisable calls, all of which
	/// Unity's ScriptableObject has.
	/// </summary>
	public class ScriptableObject : Object { }

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal int lastFrame;
		internal double waitUntil = double.MinValue;
		internal Coroutine waitFor;

		internal bool Due => !done && lastFrame != Time.frameCount && Time.t + EngineHost.Eps >= waitUntil && (waitFor == null || waitFor.done);

		// Steps the innermost routine to its next yield; a yielded IEnumerator runs as a sub-routine at once.
		internal void Advance()
		{
			lastFrame = Time.frameCount;
			waitUntil = double.MinValue;
			waitFor = null;
			while (!done && stack.Count > 0)
			{
				IEnumerator e = stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Reflect.LogException(ex); done = true; return; }
				if (done) return;
				if (!more) { stack.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator sub) { stack.Push(sub); continue; }
				if (y is WaitForSeconds w) waitUntil = Time.t + w.seconds;
				else if (y is Coroutine c) waitFor = c;
				return;
			}
			done = true;
		}
	}

	public sealed class Transform : Component, IEnumerable
	{
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;
		internal Transform par;
		internal readonly List<Transform> children = new List<Transform>();
		internal Transform() { }

		public Vector3 localPosition { get => lp; set => lp = value; }
		public Quaternion localRotation { get => lr; set => lr = Quaternion.Normalize(value); }
		public Vector3 localScale { get => ls; set => ls = value; }
		public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
		public Vector3 position
		{
			get => par == null ? lp : par.TransformPoint(lp);
			set => lp = par == null ? value : par.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => par == null ? lr : par.rotation * lr;
			set => localRotation = par == null ? value : Quaternion.Inverse(par.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => par == null ? ls : Vector3.Scale(par.lossyScale, ls);
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = lp + lr * Vector3.Scale(ls, p);
			return par == null ? v : par.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(lr) * ((par == null ? p : par.InverseTransformPoint(p)) - lp);
			return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
		}
		static float Div(float a, float b) => b == 0 ? 0 : a / b;
		public Vector3 TransformDirection(Vector3 d) => rotation * d;
		public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;

		public void Rotate(Vector3 eulers) => localRotation = lr * Quaternion.Euler(eulers);
		public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
		public void LookAt(Transform target, Vector3 worldUp) => LookAt(target.position, worldUp);
		public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, worldUp);
		}

		public Transform parent { get => par; set => SetParent(value, true); }
		public Transform root => par == null ? this : par.root;
		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if ((object)p != null && p.destroyed) p = null;
			for (Transform t = p; t != null; t = t.par) if (t == (object)this) return;
			bool was = go.activeInHierarchy;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			par?.children.Remove(this);
			par = p;
			p?.children.Add(this);
			if (worldPositionStays)
			{
				Vector3 s = p == null ? Vector3.one : p.lossyScale;
				rotation = wr;
				position = wp;
				ls = new Vector3(Div(ws.x, s.x), Div(ws.y, s.y), Div(ws.z, s.z));
			}
			if (was != go.activeInHierarchy) go.Cascade(!was);
		}
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		/// <summary>A child by name, or a path of names ("a/b"); inactive ones too.</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (var part in name.Split('/'))
				if ((t = t.children.Find(c => c.name == part)) == null) return null;
			return t;
		}
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
	}

	public class Debug
	{
		static string Text(object m) => m == null ? "Null" : m.ToString();
		/// <summary>
		/// Writes to standard output, with warnings and errors marked only by a "Warning: " or
		/// "Error: " prefix; Unity sends these to its console with a log type and a stack trace.
		/// </summary>
		public static void Log(object message) => Console.WriteLine(Text(message));
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + Text(message));
		public static void LogError(object message) => Console.WriteLine("Error: " + Text(message));
		/// <summary>
		/// Both draw nothing here; Unity shows these lines in the Scene view for duration seconds.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0) { }
	}

	// Per-type caches of lifecycle methods and message receivers (any visibility, declared on the type or a base).
	internal static class Reflect
	{
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, MethodInfo[]> lifeCache = new Dictionary<Type, MethodInfo[]>();
		static readonly Dictionary<(Type, string), List<MethodInfo>> msgCache = new Dictionary<(Type, string), List<MethodInfo>>();

		static List<MethodInfo> Named(Type type, string name)
		{
			if (msgCache.TryGetValue((type, name), out var list)) return list;
			list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var m in t.GetMethods(All))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters) list.Add(m);
			return msgCache[(type, name)] = list;
		}

		internal static MethodInfo[] LifeOf(Type type)
		{
			if (lifeCache.TryGetValue(type, out var arr)) return arr;
			string[] names = Enum.GetNames(typeof(Life));
			arr = new MethodInfo[names.Length];
			for (int i = 0; i < names.Length; i++) arr[i] = Named(type, names[i]).Find(m => m.GetParameters().Length == 0);
			return lifeCache[type] = arr;
		}

		/// <summary>With a value: a one-parameter method taking it, else a parameterless one.</summary>
		internal static MethodInfo Receiver(Type type, string name, object value, bool hasValue)
		{
			List<MethodInfo> list = Named(type, name);
			if (hasValue)
				foreach (var m in list)
				{
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && Accepts(ps[0].ParameterType, value)) return m;
				}
			return list.Find(m => m.GetParameters().Length == 0);
		}
		static bool Accepts(Type p, object v) =>
			v == null ? !p.IsValueType : p.IsInstanceOfType(v) || (p.IsPrimitive && v is IConvertible && v.GetType().IsPrimitive);
		internal static object Convert(object v, Type p) => v == null || p.IsInstanceOfType(v) ? v : System.Convert.ChangeType(v, p);

		/// <summary>Calls a script method; an exception is logged (as the engine does) and the game goes on.</summary>
		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException ?? e); return null; }
		}
		internal static void LogException(Exception e) => Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
	}
}
