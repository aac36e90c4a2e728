/*
 * Handles finger events from the FingerGestures library. A lifted finger's start and end points
 * are stored and later read by custom gesture handling while Jumping. Drags move DragTrail under
 * the finger, and taps are logged.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class FingerGestureTest : MonoBehaviour
{
	public bool Jumping;

	public Vector2 FingerStartPos;

	public Vector2 FingerEndPos;

	public GameObject DragTrail;

	public virtual void Start()
	{
	}

	public virtual void OnCustomGesture(PointCloudGesture gesture)
	{
		if (Jumping)
		{
			if (gesture.RecognizedTemplate.name == "GestureTrick01")
			{
				// A start y at or above the end y counts as one direction and at or below as the
				// other, so equal heights pass both tests.
				if (FingerStartPos.y >= FingerEndPos.y)
				{
				}
				if (FingerStartPos.y <= FingerEndPos.y)
				{
				}
			}
			if (gesture.RecognizedTemplate.name == "GestureTrick02")
			{
				if (FingerStartPos.y >= FingerEndPos.y)
				{
				}
				if (FingerStartPos.y <= FingerEndPos.y)
				{
				}
			}
			if (gesture.RecognizedTemplate.name == "MyGestureTemplate03")
			{
			}
		}
	}

	public virtual void OnFingerUp(FingerUpEvent e)
	{
		FingerGestures.Finger finger = e.Finger;
		FingerStartPos = finger.StartPosition;
		FingerEndPos = finger.Position;
	}

	public virtual void OnFingerDown(FingerDownEvent e)
	{
	}

	public virtual void OnFingerMove(FingerMotionEvent e)
	{
		if (e.Phase == FingerMotionPhase.Started)
		{
			Debug.Log(e.Finger + " started " + "moving at " + e.Position);
		}
		else if (e.Phase == FingerMotionPhase.Updated)
		{
			Debug.Log(e.Finger + " moving at " + e.Position);
		}
		else if (e.Phase == FingerMotionPhase.Ended)
		{
			Debug.Log(e.Finger + " stopped " + "moving at " + e.Position);
		}
		// Keeps the trail's z distance from the main camera; with the trail at z 0 and the camera
		// at z -10, the screen point maps into world space 10 units away.
		float depth = Mathf.Abs(DragTrail.transform.position.z - Camera.main.transform.position.z);
		Vector3 position = Camera.main.ScreenToWorldPoint(new Vector3(e.Position.x, e.Position.y, depth));
		DragTrail.transform.position = position;
	}

	public virtual void OnTap(TapGesture gesture)
	{
		Debug.Log("Tap @ " + gesture.Position + " on " + gesture.Selection);
	}
}
