/*
 * Dims two lights to LightShadow while something is inside this trigger and sets them to a fixed
 * 1.2 on exit, not to LightSun.
 */
using System;
using UnityEngine;

[Serializable]
public class TriggerLight : MonoBehaviour
{
	public Light Light01;

	public Light Light02;

	public float LightShadow;

	public float LightSun;

	public bool Prefab;

	public TriggerLight()
	{
		LightShadow = 0.4f;
		LightSun = 2.4f;
	}

	public virtual void OnTriggerEnter()
	{
		Light01.intensity = LightShadow;
		Light02.intensity = LightShadow;
	}

	public virtual void OnTriggerExit()
	{
		Light01.intensity = 1.2f;
		Light02.intensity = 1.2f;
	}
}
