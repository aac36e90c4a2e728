/*
 * After two seconds, asks cc to spawn a prefab at this transform's pose, parented under it.
 */
using UnityEngine;
using System.Collections;

public class SpawnTest : MonoBehaviour {
	
	public  CentralController cc;
	
	public void Start ()
	{
		StartCoroutine(Spawn());
	}
	
	public IEnumerator Spawn () {
	
		yield return new WaitForSeconds(2);
		StartCoroutine(cc.SpawnPrefabUnderParent(transform.position, transform.rotation, transform));
	}
	
}
