/*
 * After a two-second delay, the player object copies the target's local position every frame.
 */
using UnityEngine;
using System.Collections;

public class FollowTarget : MonoBehaviour {

	public  GameObject player;
	public  GameObject target;
	
	public bool move;
	
	public void Start () {
	
		StartCoroutine(Started());
	
	}
	
	public void Update () {
	if(move)
	{
	// Only localPosition is copied, so it is relative to each object's own parent.
	player.transform.localPosition = target.transform.localPosition;
	}
	}
	
	public IEnumerator Started () {
	yield return new WaitForSeconds(2);
	move = true;
	}
}
