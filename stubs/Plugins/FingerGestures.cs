// Stand-in for the FingerGestures plugin: a component that turns Input.touches into OnFingerDown, OnFingerMove
// (Started/Updated/Ended), OnFingerUp and OnTap messages broadcast to the scene. Point-cloud template recognition
// is not rebuilt: no template is ever recognised, so OnCustomGesture is never sent.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum FingerMotionPhase { None, Started, Updated, Ended }

public class FingerEvent
{
	public FingerGestures.Finger Finger { get; internal set; }
	public Vector2 Position { get; internal set; }
}

public class FingerDownEvent : FingerEvent { }
public class FingerUpEvent : FingerEvent { }

public class FingerMotionEvent : FingerEvent
{
	public FingerMotionPhase Phase { get; internal set; }
	public float ElapsedTime { get; internal set; }
}

public class Gesture
{
	public Vector2 Position { get; internal set; }
	public GameObject Selection { get; internal set; }
}

public class TapGesture : Gesture { }

public class PointCloudGestureTemplate : ScriptableObject { }

public class PointCloudGesture : Gesture
{
	public PointCloudGestureTemplate RecognizedTemplate { get; internal set; }
}

public class FingerGestures : MonoBehaviour
{
	public class Finger
	{
		public int Index { get; internal set; }
		public Vector2 Position { get; internal set; }
		public Vector2 StartPosition { get; internal set; }
		internal bool moving;
		internal float moveStart;
		public override string ToString() => "Finger" + Index;
	}

	/// <summary>A finger that ends within this many pixels of where it went down is a tap.</summary>
	public float TapTolerance = 10f;
	readonly Dictionary<int, Finger> fingers = new Dictionary<int, Finger>();

	static void Send(string message, object e)
	{
		foreach (var go in EngineHost.AllGameObjects().Where(g => g.activeInHierarchy && g.transform.parent == null).ToList())
			if (go != null && go.activeInHierarchy) go.BroadcastMessage(message, e, SendMessageOptions.DontRequireReceiver);
	}

	void Update()
	{
		// Only Input.touches is read here, so mouse clicks never produce finger events, unlike
		// FingerGestures, which can also treat the mouse as a finger.
		foreach (Touch t in Input.touches)
		{
			if (t.phase == TouchPhase.Began)
			{
				var nf = new Finger { Index = t.fingerId, Position = t.position, StartPosition = t.position };
				fingers[t.fingerId] = nf;
				Send("OnFingerDown", new FingerDownEvent { Finger = nf, Position = t.position });
				continue;
			}
			if (!fingers.TryGetValue(t.fingerId, out var f)) continue;
			bool ended = t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled;
			if (Vector2.Distance(t.position, f.Position) > 0)
			{
				f.Position = t.position;
				var phase = f.moving ? FingerMotionPhase.Updated : FingerMotionPhase.Started;
				if (!f.moving) { f.moving = true; f.moveStart = Time.time; }
				Send("OnFingerMove", Motion(f, phase));
			}
			if (!ended) continue;
			fingers.Remove(t.fingerId);
			if (f.moving) Send("OnFingerMove", Motion(f, FingerMotionPhase.Ended));
			Send("OnFingerUp", new FingerUpEvent { Finger = f, Position = f.Position });
			if (Vector2.Distance(f.Position, f.StartPosition) <= TapTolerance) Send("OnTap", Tap(f.Position));
		}
	}

	static FingerMotionEvent Motion(Finger f, FingerMotionPhase phase) =>
		new FingerMotionEvent { Finger = f, Position = f.Position, Phase = phase, ElapsedTime = Time.time - f.moveStart };

	static TapGesture Tap(Vector2 pos)
	{
		var g = new TapGesture { Position = pos };
		Camera cam = Camera.main;
		if (cam != null && Physics.Raycast(cam.ScreenPointToRay(pos), out RaycastHit hit, 10000f)) g.Selection = hit.collider.gameObject;
		return g;
	}
}
