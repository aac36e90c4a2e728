/*
 * Hides its GameObject 0.3 seconds after every activation, so it shows only briefly.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class RedBg : MonoBehaviour
{
	public virtual IEnumerator DisableMe()
	{
		yield return new WaitForSeconds(0.3f);
		gameObject.SetActive(false);
	}

	public virtual void OnEnable()
	{
		StartCoroutine(DisableMe());
	}

	public virtual void Main()
	{
	}
}
