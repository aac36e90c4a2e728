/*
 * Pressing Q moves the bird particles next to PlayerMover and switches them on.
 */
using UnityEngine;

[System.Serializable]
public class testposition : MonoBehaviour
{
	public GameObject ParticlesBirds;
	
	public GameObject PlayerMover;
	
	public bool Move;

	public virtual void  Update ()
	{
		if (Input.GetKeyDown (KeyCode.Q)) {
			ParticlesBirdsActivate (true);
		}
	}

	public virtual void  ParticlesBirdsActivate (bool Activition)
	{
		
		// Places them 5 units to PlayerMover's right and 5 ahead, along its own axes.
		ParticlesBirds.transform.position = PlayerMover.transform.position + PlayerMover.transform.right * 5 + PlayerMover.transform.forward * 5;
		
		ParticlesBirds.SetActive (Activition);
	}
}
