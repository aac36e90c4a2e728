using System;
using UnityEngine;

/// <summary>
/// Camera that follows its target once Startfollowing is set: it keeps Offset from the target and
/// looks at it. ResetCamera puts it back where the scene placed it.
/// </summary>
[Serializable]
public class CamFolow02 : MonoBehaviour
{
	public bool Startfollowing;

	public Transform Target;

	// The rider, picked by DefultTarget.
	public Transform Player;

	// GameOverTarget follows Manager.CamGameOverTarget.
	public GameManager Manager;

	public CoinsMagnet CoinsMagnetScript;

	public Vector3 Offset = new Vector3(0, 2, -5);

	private Vector3 StartPosition;

	private Quaternion StartRotation;

	public virtual void Awake()
	{
		StartPosition = transform.position;
		StartRotation = transform.rotation;
	}

	public virtual void LateUpdate()
	{
		if (Startfollowing)
		{
			transform.position = Target.position + Offset;
			transform.LookAt(Target);
		}
	}

	public virtual void DefultTarget()
	{
		Target = Player;
	}

	public virtual void GameOverTarget()
	{
		Target = Manager.CamGameOverTarget.transform;
	}

	public virtual void ResetCamera()
	{
		Startfollowing = false;
		transform.position = StartPosition;
		transform.rotation = StartRotation;
	}

	public virtual void PauseCoins()
	{
		CoinsMagnetScript.PauseCoins();
	}

	public virtual void UnPauseCoins()
	{
		CoinsMagnetScript.UnPauseCoins();
	}
}
