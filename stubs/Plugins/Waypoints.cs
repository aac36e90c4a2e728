// Stand-in for the Simple Waypoint System plugin: WaypointManager registers paths (a GameObject's children in
// order) by name, PathManager holds the waypoints, hoMove walks its transform along a path at its speed.
using System.Collections.Generic;
using UnityEngine;

public class PathManager : MonoBehaviour
{
	public Transform[] waypoints;
}

public class WaypointManager : MonoBehaviour
{
	public static readonly Dictionary<string, PathManager> Paths = new Dictionary<string, PathManager>();

	public static void AddPath(GameObject path)
	{
		PathManager pm = path.GetComponent<PathManager>();
		if (pm == null) pm = path.AddComponent<PathManager>();
		Transform t = path.transform;
		pm.waypoints = new Transform[t.childCount];
		for (int i = 0; i < t.childCount; i++) pm.waypoints[i] = t.GetChild(i);
		Paths[path.name] = pm;
	}
}

public class hoMove : MonoBehaviour
{
	public PathManager pathContainer;
	public float speed = 5f;
	public bool loop = true;
	public bool orientToPath = true;
	/// <summary>Total metres walked since StartMove (never wraps).</summary>
	public float travelled;
	public bool moving;
	public bool paused;
	float dist;

	/// <summary>Metres along the current path; setting it places the transform there.</summary>
	public float distance
	{
		get => dist;
		set { dist = value; Place(); }
	}

	public void SetPath(PathManager newPath) { pathContainer = newPath; StartMove(); }

	public void StartMove() { travelled = 0; moving = true; paused = false; distance = 0; }
	public void Stop() { moving = false; }
	public void Pause() { paused = true; }
	public void Resume() { paused = false; }
	public void ChangeSpeed(float value) { speed = value; }

	float Length()
	{
		float l = 0; Transform[] w = pathContainer.waypoints;
		for (int i = 1; i < w.Length; i++) l += Vector3.Distance(w[i - 1].position, w[i].position);
		return l;
	}

	void Place()
	{
		if (pathContainer == null || pathContainer.waypoints == null || pathContainer.waypoints.Length == 0) return;
		Transform[] w = pathContainer.waypoints;
		float d = dist;
		for (int i = 1; i < w.Length; i++)
		{
			Vector3 a = w[i - 1].position, b = w[i].position;
			float seg = Vector3.Distance(a, b);
			if (seg > 0 && (d <= seg || i == w.Length - 1))
			{
				transform.position = Vector3.Lerp(a, b, Mathf.Clamp01(d / seg));
				if (orientToPath) transform.rotation = Quaternion.LookRotation(b - a, Vector3.up);
				return;
			}
			d -= seg;
		}
		transform.position = w[w.Length - 1].position;
	}

	void Update()
	{
		if (!moving || paused || pathContainer == null || pathContainer.waypoints == null) return;
		float step = speed * Time.deltaTime, len = Length(), d = dist + step;
		if (d >= len)
		{
			if (loop && len > 0) d %= len;
			else { step = len - dist; d = len; moving = false; }
		}
		travelled += step;
		distance = d;
	}
}
