/*
 * Places a beam randomly each time it is enabled. Awake records the starting local x and z once.
 * OnEnable restores them before adding a random z offset and tilt, so offsets don't accumulate
 * across re-enables.
 */
using System;
using UnityEngine;

[Serializable]
public class LightBeamPosition : MonoBehaviour
{
	public float StartPositionZ;

	public float StartPositionX;

	private Transform myTransform;

	public virtual void Awake()
	{
		myTransform = transform;
		StartPositionZ = myTransform.localPosition.z;
		StartPositionX = myTransform.localPosition.x;
	}

	public virtual void Start()
	{
		myTransform = transform;
	}

	public virtual void OnEnable()
	{
		Vector3 localPosition = myTransform.localPosition;
		localPosition.z = StartPositionZ;
		myTransform.localPosition = localPosition;
		Vector3 localPosition2 = myTransform.localPosition;
		localPosition2.x = StartPositionX;
		myTransform.localPosition = localPosition2;
		// The integer Range excludes its max, so z shifts by -5 to 4 and the tilt below is -40 to
		// -31 degrees.
		float z = myTransform.localPosition.z + UnityEngine.Random.Range(-5, 5);
		Vector3 localPosition3 = myTransform.localPosition;
		localPosition3.z = z;
		myTransform.localPosition = localPosition3;
		int angle = UnityEngine.Random.Range(-40, -30);
		Vector3 localEulerAngles = myTransform.localEulerAngles;
		localEulerAngles.z = angle;
		myTransform.localEulerAngles = localEulerAngles;
		// About 30% of the time the beam moves 7 units left in world x and tilts the other way, 30
		// to 39 degrees.
		if (!(UnityEngine.Random.value <= 0.7f))
		{
			float x = myTransform.position.x - 7f;
			Vector3 position = myTransform.position;
			position.x = x;
			myTransform.position = position;
			int angle2 = UnityEngine.Random.Range(30, 40);
			Vector3 localEulerAngles2 = myTransform.localEulerAngles;
			localEulerAngles2.z = angle2;
			myTransform.localEulerAngles = localEulerAngles2;
		}
	}

	public virtual void Main()
	{
	}
}
