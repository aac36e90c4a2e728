/*
 * Runs a fixed, one-pass sequence of clips on the attached Animation component from a coroutine
 * started in Start. It steps through idle, mount, riding, turns and jumps over about 16.5 seconds,
 * then settles on Idle. Update separately logs space key presses.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class BikeAnimationPlayer : MonoBehaviour
{
	public virtual void Start()
	{
		StartCoroutine_Auto(animate());
	}

	public virtual IEnumerator animate()
	{
		// Loop wrap mode keeps each clip repeating until the next CrossFade replaces it.
		GetComponent<Animation>().wrapMode = WrapMode.Loop;
		GetComponent<Animation>().Play("StartIdle");
		yield return new WaitForSeconds(3f);
		GetComponent<Animation>().CrossFade("MountBike");
		yield return new WaitForSeconds(1.5f);
		GetComponent<Animation>().CrossFade("RideFast");
		yield return new WaitForSeconds(3f);
		GetComponent<Animation>().CrossFade("TurnLeft");
		yield return new WaitForSeconds(1f);
		GetComponent<Animation>().CrossFade("TurnRight");
		yield return new WaitForSeconds(2f);
		GetComponent<Animation>().CrossFade("JumpStart");
		yield return new WaitForSeconds(2f);
		GetComponent<Animation>().CrossFade("JumpEnd");
		yield return new WaitForSeconds(2f);
		GetComponent<Animation>().CrossFade("Idle");
		GetComponent<Animation>().CrossFade("JumpPlayer");
		yield return new WaitForSeconds(2f);
		GetComponent<Animation>().CrossFade("Idle");
	}

	public virtual void Update()
	{
		if (Input.GetKeyDown("space"))
		{
			MonoBehaviour.print("space key was pressed");
		}
	}
}
