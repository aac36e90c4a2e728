/*
 * Picks a random obstacle variant and a random placement each time the object is enabled.
 * TunnelObsticale deactivates all three variants and activates at most one. It then calls
 * TunnelWallPos, which re-rolls ObsticaleChoice and copies one axis of a chosen marker's position
 * onto this object. UnspawnObsticalNow only hides all three variants.
 */
using System;
using UnityEngine;

[Serializable]
public class TunnelObstacleSpawner : MonoBehaviour
{
	public bool TunnelSplit;

	public GameObject TunnelObsticale01;

	public GameObject TunnelObsticale02;

	public GameObject TunnelObsticale03;

	public int ObsticaleChoice;

	public bool OnlySlideObstical;

	public GameObject ObsticalPos01;

	public GameObject ObsticalPos02;

	public GameObject ObsticalPos03;

	public virtual void UnspawnObsticalNow()
	{
		TunnelObsticale01.SetActive(false);
		TunnelObsticale02.SetActive(false);
		TunnelObsticale03.SetActive(false);
	}

	public virtual void OnEnable()
	{
		TunnelObsticale();
	}

	public virtual void TunnelObsticale()
	{
		TunnelObsticale01.SetActive(false);
		TunnelObsticale02.SetActive(false);
		TunnelObsticale03.SetActive(false);
		// The integer Range excludes its upper bound, so this rolls 1, 2 or 3.
		ObsticaleChoice = UnityEngine.Random.Range(1, 4);
		if (OnlySlideObstical)
		{
			ObsticaleChoice = 1;
		}
		if (ObsticaleChoice == 1)
		{
			TunnelObsticale01.SetActive(true);
		}
		// With TunnelSplit set, a roll of 2 leaves all three variants inactive.
		if (ObsticaleChoice == 2 && !TunnelSplit)
		{
			TunnelObsticale02.SetActive(true);
		}
		if (ObsticaleChoice == 3)
		{
			TunnelObsticale03.SetActive(true);
		}
		TunnelWallPos();
	}

	public virtual void TunnelWallPos()
	{
		// This overwrites the variant roll, so after enabling, the field holds the placement roll
		// rather than the active variant.
		ObsticaleChoice = UnityEngine.Random.Range(1, 4);
		if (!TunnelSplit)
		{
			if (ObsticaleChoice == 1)
			{
				float z = ObsticalPos01.transform.position.z;
				Vector3 position = transform.position;
				position.z = z;
				transform.position = position;
			}
			if (ObsticaleChoice == 2)
			{
				float z = ObsticalPos02.transform.position.z;
				Vector3 position = transform.position;
				position.z = z;
				transform.position = position;
			}
			if (ObsticaleChoice == 3)
			{
				float z = ObsticalPos03.transform.position.z;
				Vector3 position = transform.position;
				position.z = z;
				transform.position = position;
			}
		}
		// Non-split tunnels move only along z. Split tunnels skip the z block and move only along
		// x; for example, a roll of 3 copies ObsticalPos03's x.
		if (!TunnelSplit)
		{
			return;
		}
		if (ObsticaleChoice == 1)
		{
			float x = ObsticalPos01.transform.position.x;
			Vector3 position = transform.position;
			position.x = x;
			transform.position = position;
		}
		if (ObsticaleChoice == 2)
		{
			float x = ObsticalPos02.transform.position.x;
			Vector3 position = transform.position;
			position.x = x;
			transform.position = position;
		}
		if (ObsticaleChoice == 3)
		{
			float x = ObsticalPos03.transform.position.x;
			Vector3 position = transform.position;
			position.x = x;
			transform.position = position;
		}
	}
}
