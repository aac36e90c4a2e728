// Stand-in for the iTween plugin's path helpers: a Catmull-Rom curve through the transforms' positions,
// measured by arc length (PointOnPath, PathLength). The curve helper is shared with the HOTween stand-in.
using System;
using UnityEngine;

public class iTween : MonoBehaviour
{
	static Vector3[] Positions(Transform[] path)
	{
		var p = new Vector3[path.Length];
		for (int i = 0; i < p.Length; i++) p[i] = path[i].position;
		return p;
	}

	public static Vector3 PointOnPath(Transform[] path, float percent) => Spline.At(Spline.Sample(Positions(path), false), percent);

	public static float PathLength(Transform[] path) => Spline.Length(Spline.Sample(Positions(path), false));
}

/// <summary>Catmull-Rom curves turned into a fine polyline, read by fraction of their length.</summary>
internal static class Spline
{
	const int Steps = 16;

	/// <summary>Points along the curve through p (closed: back to p[0]); the ends are extrapolated when open.</summary>
	internal static Vector3[] Sample(Vector3[] p, bool closed)
	{
		int n = p.Length;
		if (n < 2) return n == 0 ? new[] { Vector3.zero } : new[] { p[0] };
		Func<int, Vector3> c = j => closed ? p[(j % n + n) % n]
			: j < 0 ? 2 * p[0] - p[1] : j >= n ? 2 * p[n - 1] - p[n - 2] : p[j];
		int segs = closed ? n : n - 1;
		var s = new Vector3[segs * Steps + 1];
		for (int i = 0; i < segs; i++)
			for (int k = 0; k < Steps; k++)
			{
				float u = k / (float)Steps, u2 = u * u, u3 = u2 * u;
				Vector3 p0 = c(i - 1), p1 = c(i), p2 = c(i + 1), p3 = c(i + 2);
				s[i * Steps + k] = 0.5f * (2 * p1 + (p2 - p0) * u + (2 * p0 - 5 * p1 + 4 * p2 - p3) * u2 + (3 * p1 - p0 - 3 * p2 + p3) * u3);
			}
		s[segs * Steps] = c(segs);
		return s;
	}

	internal static float Length(Vector3[] s)
	{
		float l = 0;
		for (int i = 1; i < s.Length; i++) l += Vector3.Distance(s[i - 1], s[i]);
		return l;
	}

	/// <summary>The point at fraction f (clamped to 0..1) of the polyline's length.</summary>
	internal static Vector3 At(Vector3[] s, float f)
	{
		float d = Mathf.Clamp01(f) * Length(s);
		for (int i = 1; i < s.Length; i++)
		{
			float seg = Vector3.Distance(s[i - 1], s[i]);
			if (d <= seg && seg > 0) return Vector3.Lerp(s[i - 1], s[i], d / seg);
			d -= seg;
		}
		return s[s.Length - 1];
	}
}
