/*
 * On start, a coroutine raises the public distance field from 0 toward 0.17, one step per frame.
 */
using UnityEngine;
using System.Collections;

public class CameraTilt : MonoBehaviour {

	public  float distance;
	public  float CamTime;
	
	public void Start () {
	StartCoroutine(CamTilt());
	}
	
	public void Update () {
	}
	
	public IEnumerator CamTilt () {
		float i = 0.0f;
		 float rate = 0.25f;
		while(i < 1.0f)
			 {
			 // At rate 0.25, i reaches 1 after about four seconds of frame time.
			 i += Time.deltaTime * rate;
		   	distance = Mathf.Lerp(0,0.17f, i);
  
			 yield return null;
			 }
	}}
