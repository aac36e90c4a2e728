/*
 * Waits 0.2 seconds after starting, then loads the scene at build index 1 through a coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LevelLoader : MonoBehaviour
{
	public virtual void Start()
	{
		StartCoroutine_Auto(LoadLevel());
	}

	public virtual IEnumerator LoadLevel()
	{
		yield return new UnityEngine.WaitForSeconds(0.2f);
		Application.LoadLevel(1);
	}

	public virtual void Main()
	{
	}
}
