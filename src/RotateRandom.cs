/*
 * On each enable, waits half a second, then sets a random yaw with zero local X and Z rotation.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RotateRandom : MonoBehaviour {
	public float RotationAngle;
	public RotateRandom () {
	}
	public virtual void OnEnable () {
		StartCoroutine(RotateTrash());
	}

	public virtual IEnumerator RotateTrash () {
		yield return new WaitForSeconds(0.5f);
		// Integer Range gives whole degrees from 0 to 359.
		RotationAngle = UnityEngine.Random.Range(0, 360);
		transform.localEulerAngles = new Vector3(0,RotationAngle,0);
	}

	public virtual void Main () {
	}
	
}
