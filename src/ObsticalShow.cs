/*
 * Each time the object is enabled, it randomly stays visible or hides itself: electric poles stay
 * with odds 0.5, others with 0.8.
 */
using System;
using UnityEngine;

[Serializable]
public class ObsticalShow : MonoBehaviour
{
	public bool ElectricPole ;
	public float Value ;

	public ObsticalShow ()
	{
		Value = 0.2f;
	}

	public virtual void OnEnable ()
	{
		if (ElectricPole)
			Value = 0.5f;
		else
			Value = 0.2f;

		if (UnityEngine.Random.value > Value)
			gameObject.SetActive(true);
		else
			gameObject.SetActive(false);
	}
}
