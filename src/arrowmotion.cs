/*
 * Moves the object each frame while moving is set: gravity and quadratic drag update velocity,
 * then the object turns to face its direction of travel and steps along it.
 */
using System;
using UnityEngine;

[Serializable]
public class arrowmotion : MonoBehaviour
{
	public Vector3 gravity;

	public float drag;

	public Vector3 velocity;

	public bool moving;

	public arrowmotion()
	{
		gravity = Vector3.up * -9.81f;
		drag = 0.01f;
	}

	public virtual void Update()
	{
		if (moving)
		{
			velocity += gravity * Time.deltaTime;
			// Quadratic drag: at speed 10 with drag 0.01 the speed drops by 1 a second.
			velocity -= velocity.sqrMagnitude * drag * Time.deltaTime * velocity.normalized;
			Vector3 step = velocity * Time.deltaTime;
			// The facing is taken from this frame's step before the move is applied.
			transform.LookAt(transform.position + step);
			transform.position = transform.position + step;
		}
	}
}
