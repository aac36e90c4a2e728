/*
 * Start runs as a coroutine: it launches two waiting coroutines, waits one second, then launches
 * Test again.
 */
using UnityEngine;
using System.Collections;

public class curutineTest : MonoBehaviour {

	public IEnumerator Start () {
	StartCoroutine(Test());
	StartCoroutine(Test02());
	yield return new WaitForSeconds(1);
	StartCoroutine(Test());
	}
	
	public IEnumerator Test()
	{
		yield return new WaitForSeconds(5);
	}
	
	public IEnumerator Test02()
	{
		yield return new WaitForSeconds(6);
	}

}
