// Stand-in for the LeanTween tweening plugin: tweens on GameObjects (local move, X rotation, float value) that
// advance every frame by Time.deltaTime on a hidden runner GameObject, with linear / easeOutQuad easing.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { notUsed, linear, easeOutQuad }

public class LTDescr
{
	internal GameObject target;
	internal float time, passed;
	internal bool paused, done;
	internal LeanTweenType ease = LeanTweenType.linear;
	internal Action<float> apply;
	internal Action onComplete;

	public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
	public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
}

public class LeanTween : MonoBehaviour
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();
	static LeanTween runner;

	static LTDescr Add(GameObject go, float time, Action<float> apply)
	{
		if (runner == null) runner = new GameObject("~LeanTween").AddComponent<LeanTween>();
		var d = new LTDescr { target = go, time = time, apply = apply };
		tweens.Add(d);
		return d;
	}

	public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
	{
		Transform t = gameObject.transform; Vector3 from = t.localPosition;
		return Add(gameObject, time, r => t.localPosition = Vector3.Lerp(from, to, r));
	}

	public static LTDescr moveLocalX(GameObject gameObject, float to, float time) => MoveAxis(gameObject, 0, to, time);
	public static LTDescr moveLocalZ(GameObject gameObject, float to, float time) => MoveAxis(gameObject, 2, to, time);

	static LTDescr MoveAxis(GameObject go, int axis, float to, float time)
	{
		Transform t = go.transform; float from = axis == 0 ? t.localPosition.x : t.localPosition.z;
		return Add(go, time, r =>
		{
			Vector3 p = t.localPosition; float v = from + (to - from) * r;
			if (axis == 0) p.x = v; else p.z = v;
			t.localPosition = p;
		});
	}

	public static LTDescr rotateX(GameObject gameObject, float to, float time)
	{
		Transform t = gameObject.transform; Vector3 e = t.localEulerAngles;
		return Add(gameObject, time, r => t.localEulerAngles = new Vector3(e.x + (to - e.x) * r, e.y, e.z));
	}

	public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time) =>
		Add(gameObject, time, r => callOnUpdate(from + (to - from) * r));

	public static void cancel(GameObject gameObject)
	{
		foreach (var d in tweens) if (d.target == gameObject) d.done = true;
		tweens.RemoveAll(d => d.done);
	}

	public static void pause(GameObject gameObject) { foreach (var d in tweens) if (d.target == gameObject) d.paused = true; }
	public static void resume(GameObject gameObject) { foreach (var d in tweens) if (d.target == gameObject) d.paused = false; }

	void Update()
	{
		foreach (var d in tweens.ToArray())
		{
			if (d.done || d.paused) continue;
			if (d.target == null) { d.done = true; continue; }
			d.passed += Time.deltaTime;
			float r = d.time <= 0 ? 1 : Mathf.Clamp01(d.passed / d.time);
			d.apply(d.ease == LeanTweenType.easeOutQuad ? r * (2 - r) : r);
			if (r >= 1 && !d.done) { d.done = true; d.onComplete?.Invoke(); }
		}
		tweens.RemoveAll(d => d.done);
	}
}
