/*
 * Tints the first two materials of RiderMenu's renderer: Q makes them half-transparent green, W
 * makes them opaque white.
 */
using System;
using UnityEngine;

[Serializable]
public class ColorTest : MonoBehaviour
{
	public GameObject RiderMenu;

	public Material[] RiderMaterials;

	public virtual void Start()
	{
		RiderMaterials = RiderMenu.GetComponent<Renderer>().materials;
		// Writing the array back makes the renderer use the Material objects held in
		// RiderMaterials, so later SetColor calls on them show up; at least two materials are
		// needed.
		RiderMenu.GetComponent<Renderer>().materials = RiderMaterials;
	}

	public virtual void ChangeColor01()
	{
		RiderMaterials[0].SetColor("_Color", new Color(0f, 1f, 0f, 0.5f));
		RiderMaterials[1].SetColor("_Color", new Color(0f, 1f, 0f, 0.5f));
	}

	public virtual void ChangeColor02()
	{
		RiderMaterials[0].SetColor("_Color", new Color(1f, 1f, 1f, 1f));
		RiderMaterials[1].SetColor("_Color", new Color(1f, 1f, 1f, 1f));
	}

	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.Q))
		{
			ChangeColor01();
		}
		if (Input.GetKeyDown(KeyCode.W))
		{
			ChangeColor02();
		}
	}
}
