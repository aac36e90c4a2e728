using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Road piece controller: shows or hides the piece's tutorial triggers, and spawns Prefab from its
/// own GameObjectPool under a given parent.
/// </summary>
[Serializable]
public class CentralController : MonoBehaviour
{
	public GameObject[] TutorialTriggers;

	public GameObject Prefab;

	private GameObjectPool Pool;

	public virtual void BroadcastTutorialOn()
	{
		for (int i = 0; i < TutorialTriggers.Length; i++)
		{
			TutorialTriggers[i].SetActive(true);
		}
	}

	public virtual void BroadcastTutorialOff()
	{
		for (int i = 0; i < TutorialTriggers.Length; i++)
		{
			TutorialTriggers[i].SetActive(false);
		}
	}

	public virtual IEnumerator SpawnPrefabUnderParent(Vector3 Position, Quaternion Rotation, Transform Parent)
	{
		// No initialization function, so a new instance keeps Prefab's own active state.
		if (Pool == null)
			Pool = new GameObjectPool(Prefab, 0, null, true);
		GameObject Spawned = Pool.Spawn(Position, Rotation, true);
		Spawned.transform.parent = Parent;
		yield break;
	}
}
