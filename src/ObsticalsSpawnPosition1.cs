/*
 * MoveToFloor snaps the object down onto the floor. It casts a ray down from half a unit above the
 * object, reaching up to 20 units, and on a hit moves the object to the hit's height.
 */
using System;
using UnityEngine;


[Serializable]
public class ObsticalsSpawnPosition1 : MonoBehaviour
{
	private RaycastHit hit;
	private float rayLength;
	public Vector3 floorPosition;
	private Transform myTransform;

	public ObsticalsSpawnPosition1 ()
	{
		rayLength = 5;
	}

	public virtual void Awake ()
	{
		myTransform = transform;
	}

	public virtual void Start ()
	{
		myTransform = transform;
	}

	public virtual void MoveToFloor ()
	{
		myTransform = transform;
		var hit = default(RaycastHit);
		// Mask with only bit 12 set, so the ray ignores every other layer.
		int wallLayer = 1 << 12;
		if (Physics.Raycast(myTransform.position + new Vector3(0, 0.5f, 0), Vector3.down, out hit, 20, wallLayer)) {
			Debug.DrawRay(myTransform.position + new Vector3(0, 0.5f, 0), Vector3.down, Color.green);
			floorPosition = hit.point;
			// Only y changes; on a miss the position stays as it was.
			myTransform.position = new Vector3(myTransform.position.x, floorPosition.y, myTransform.position.z);
		}
	}
}
