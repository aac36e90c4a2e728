/*
 * Gives each non-truck car a random body colour when it is enabled and, for highway cars, spins
 * four wheel objects every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class CarVisuals : MonoBehaviour
{
	public bool CarHighWay;

	public GameObject Wheel01;

	public GameObject Wheel02;

	public GameObject Wheel03;

	public GameObject Wheel04;

	public Color newColor;

	public int WheelsSpeed;

	public bool Truck;

	public virtual void OnEnable()
	{
		if (!Truck)
		{
			newColor = new Color(UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, 1f);
			// Renderer.material gives this renderer its own material instance, so the colour does
			// not spread to other cars that share it.
			gameObject.GetComponent<Renderer>().material.SetColor("_CarColor", newColor);
		}
	}

	public virtual void Update()
	{
		if (CarHighWay)
		{
			Wheel01.transform.Rotate((float)WheelsSpeed * Time.deltaTime, 0f, 0f);
			Wheel02.transform.Rotate((float)WheelsSpeed * Time.deltaTime, 0f, 0f);
			Wheel03.transform.Rotate((float)WheelsSpeed * Time.deltaTime, 0f, 0f);
			Wheel04.transform.Rotate((float)WheelsSpeed * Time.deltaTime, 0f, 0f);
		}
	}
}
