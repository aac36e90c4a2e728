// Stand-in for the HOTween (Holoville) tweening plugin: HOTween.To with a PlugVector3Path moves the target's
// Vector3 property along a Catmull-Rom (or straight) path over the duration, on a hidden runner GameObject.
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Plugins.Core;

namespace Holoville.HOTween.Core
{
	/// <summary>Base of the running tweens.</summary>
	public abstract class ABSTweenComponent { }
}

namespace Holoville.HOTween.Plugins.Core
{
	public abstract class ABSTweenPlugin { }
}

namespace Holoville.HOTween.Plugins
{
	public class PlugVector3Path : ABSTweenPlugin
	{
		internal readonly Vector3[] path;
		internal readonly PathType type;
		internal bool closed, orient;
		internal float lookAhead;

		public PlugVector3Path(Vector3[] p_path, PathType p_type) { path = p_path; type = p_type; }
		public PlugVector3Path ClosePath() { closed = true; return this; }
		public PlugVector3Path OrientToPath(float p_lookAhead) { orient = true; lookAhead = p_lookAhead; return this; }

		internal Vector3[] Points()
		{
			if (type == PathType.Curved) return Spline.Sample(path, closed);
			if (!closed) return path;
			return new List<Vector3>(path) { path[0] }.ToArray();
		}
	}
}

namespace Holoville.HOTween
{
	public enum PathType { Linear, Curved }

	public class TweenParms
	{
		internal readonly List<KeyValuePair<string, ABSTweenPlugin>> props = new List<KeyValuePair<string, ABSTweenPlugin>>();
		public TweenParms Prop(string p_propName, ABSTweenPlugin p_plugin) { props.Add(new KeyValuePair<string, ABSTweenPlugin>(p_propName, p_plugin)); return this; }
	}

	public class Tweener : ABSTweenComponent
	{
		internal object target;
		internal float duration, elapsed;
		internal TweenParms parms;
		internal Vector3[][] points;

		/// <summary>Applies the state at the elapsed time; false once the target is gone or the tween is over.</summary>
		internal bool Apply()
		{
			if (target == null || (target is Object o && o == null)) return false;
			// The elapsed fraction is used as is, so the tween runs at a linear pace, unlike
			// HOTween, whose default ease is EaseOutQuad.
			float f = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
			for (int i = 0; i < points.Length; i++)
			{
				var plug = parms.props[i].Value as PlugVector3Path;
				if (plug == null) continue;
				var prop = target.GetType().GetProperty(parms.props[i].Key);
				prop.SetValue(target, Spline.At(points[i], f));
				if (plug.orient && target is Component c)
				{
					float a = f + plug.lookAhead;
					Vector3 dir = Spline.At(points[i], plug.closed ? a % 1f : a) - c.transform.position;
					if (dir.sqrMagnitude > 1e-8f)
						c.transform.rotation = Quaternion.LookRotation(dir, Vector3.up);
				}
			}
			return f < 1;
		}
	}

	public class HOTween : MonoBehaviour
	{
		static readonly List<Tweener> tweens = new List<Tweener>();
		static HOTween runner;

		public static Tweener To(object p_target, float p_duration, TweenParms p_parms)
		{
			if (runner == null) runner = new GameObject("~HOTween").AddComponent<HOTween>();
			var t = new Tweener { target = p_target, duration = p_duration, parms = p_parms, points = new Vector3[p_parms.props.Count][] };
			for (int i = 0; i < t.points.Length; i++)
				t.points[i] = (p_parms.props[i].Value as PlugVector3Path)?.Points();
			tweens.Add(t);
			return t;
		}

		void Update()
		{
			foreach (var t in tweens.ToArray())
			{
				t.elapsed += Time.deltaTime;
				if (!t.Apply()) tweens.Remove(t);
			}
		}
	}
}
