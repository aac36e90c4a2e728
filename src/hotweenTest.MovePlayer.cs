/*
 * Builds a three-point path, waits ten seconds, then sends it to any hotweenpath method on this
 * object's components.
 */
using UnityEngine;
using System.Collections;

public partial class hotweenTest : MonoBehaviour {

	public Vector3[] NewPathV3;
	
	public hotweenTest Cscript;

	
	public IEnumerator HotTweenMovePlayer () {
			NewPathV3 = new Vector3[3];
			NewPathV3[0] = new Vector3(0,0,0);
			NewPathV3[1] = new Vector3(5,0,0);
			NewPathV3[2] = new Vector3(5,5,0);
			
			yield return new WaitForSeconds(10);
			this.SendMessage("hotweenpath", NewPathV3);
	}
	
	

}
