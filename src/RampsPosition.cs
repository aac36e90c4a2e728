/*
 * Places a ramp at a randomly chosen child of RampsPositions each time it is enabled, tells its
 * own hierarchy which lane layout was picked, then lays a line of pooled coins along the CoinsPath
 * children. OnEnable makes the choice and moves the object, then starts SpawnTheRampCoins, which
 * broadcasts Unspawn, waits half a second and starts SpawnCoins. The public fields hold each
 * step's working values, so they show the last placement after it runs.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class RampsPosition : MonoBehaviour
{
	public GameObject RampsPositions;

	public Transform[] SpawnPointsArray;

	public UnityScript.Lang.Array SpawnPointsArrayArray  = new UnityScript.Lang.Array();

	public int[] SpawnPointsArrayNumbers;

	public int SpawnLength = 0;

	public int SpawnPick = 0;

	public int SpawnPickArray = 0;

	public Vector3 Position01 = default(Vector3);

	public GameObject CoinsPath;

	public GameObject Coin;

	public Transform[] Path;

	public float pathLength = 0f;

	public float offset = 0f;

	public float pathPercent = 0f;

	public float pathPosition = 0f;

	public Vector3 CoinsdropPosition = default(Vector3);

	public Vector3 coordinateOnPath = default(Vector3);

	public Vector3 ObsticlePosition = default(Vector3);

	public float CoinsYHight = 0f;

	/// <summary>
	/// Both arrays are rebuilt from the current children on every enable, so adding or removing
	/// spawn points takes effect the next time. At least one child is needed: with none, Range(0,
	/// 0) gives 0 and indexing the empty array throws.
	/// </summary>
	public virtual void OnEnable()
	{
		SpawnPointsArrayArray.Clear();
		SpawnPointsArray = ((Transform[])SpawnPointsArrayArray.ToBuiltin(typeof(Transform)));
		SpawnPointsArray = new Transform[RampsPositions.transform.childCount];
		SpawnPointsArrayNumbers = new int[RampsPositions.transform.childCount];
		for (int i = 0; i < RampsPositions.transform.childCount; i++)
		{
			SpawnPointsArray[i] = RampsPositions.transform.GetChild(i).transform;
			// Identity mapping, so SpawnPickArray always equals SpawnPick.
			SpawnPointsArrayNumbers[i] = i;
		}
		SpawnLength = UnityScript.Lang.Extensions.get_length(SpawnPointsArray);
		// The int overload excludes the max, so with three children SpawnPick is 0, 1 or 2; an
		// index of 3 or more still moves the ramp but broadcasts no layout message.
		SpawnPick = UnityEngine.Random.Range(0, SpawnLength);
		SpawnPickArray = SpawnPointsArrayNumbers[SpawnPick];
		Position01 = SpawnPointsArray[SpawnPickArray].transform.position;
		// Broadcasts reach this object and all its children; DontRequireReceiver stops Unity from
		// logging an error when nothing handles the message.
		if (SpawnPick == 0)
		{
			BroadcastMessage("RampTwoLanesLeft", SendMessageOptions.DontRequireReceiver);
		}
		if (SpawnPick == 1)
		{
			BroadcastMessage("RampMidOneLane", SendMessageOptions.DontRequireReceiver);
		}
		if (SpawnPick == 2)
		{
			BroadcastMessage("RampTwoLanesRight", SendMessageOptions.DontRequireReceiver);
		}
		// The move happens before the coins start, so if CoinsPath sits under this object, its
		// points are read at the new place.
		transform.position = Position01;
		StartCoroutine(SpawnTheRampCoins());
	}

	public virtual IEnumerator SpawnTheRampCoins()
	{
		// Sent before the wait, so receivers act before any new coins are spawned.
		BroadcastMessage("Unspawn", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(SpawnCoins(CoinsPath));
	}

	/// <summary>
	/// Spawns 13 coins from the Coins pool, parented to this object, starting 5% along the path and
	/// stepping by offset each time. Example: pathLength 30 gives offset 0.05, so coins sit at
	/// 0.05, 0.10 … 0.65 of the path, about 1.5 units apart, each raised 0.5 on Y.
	/// </summary>
	public virtual IEnumerator SpawnCoins(GameObject PathParent)
	{
		CoinsYHight = 0.5f;
		Path = new Transform[PathParent.transform.childCount];
		for (int i = 0; i < PathParent.transform.childCount; i++)
		{
			Path[i] = PathParent.transform.GetChild(i).transform;
		}
		float ObPositionCoins = 5f;
		pathPercent = ObPositionCoins / 100;
		coordinateOnPath = iTween.PointOnPath(Path, pathPercent);
		ObsticlePosition = coordinateOnPath + new Vector3(0, CoinsYHight, 0);
		pathLength = iTween.PathLength(Path);
		// Converts a 1.5-unit spacing into a fraction of the whole path.
		offset = 1.5f / pathLength;
		// All coins share a 90-degree roll about Z.
		Quaternion rotation = Quaternion.Euler(0, 0, 90);
		PoolManager.Pools["Coins"].Spawn(Coin.transform, ObsticlePosition, rotation, transform);
		// Waits one frame after the first coin; the other twelve spawn together in the next frame.
		yield return null;
		coordinateOnPath = iTween.PointOnPath(Path, pathPercent + offset);
		CoinsdropPosition = coordinateOnPath + new Vector3(0, CoinsYHight, 0);
		PoolManager.Pools["Coins"].Spawn(Coin.transform, CoinsdropPosition, rotation, transform);
		coordinateOnPath = iTween.PointOnPath(Path, pathPercent + (offset * 2));
		CoinsdropPosition = coordinateOnPath + new Vector3(0, CoinsYHight, 0);
		PoolManager.Pools["Coins"].Spawn(Coin.transform, CoinsdropPosition, rotation, transform);
		coordinateOnPath = iTween.PointOnPath(Path, pathPercent + (offset * 3));
		CoinsdropPosition = coordinateOnPath + new Vector3(0, CoinsYHight, 0);
		PoolManager.Pools["Coins"].Spawn(Coin.transform, CoinsdropPosition, rotation, transform);
		coordinateOnPath = iTween.PointOnPath(Path, pathPercent + (offset * 4));
		CoinsdropPosition = coordinateOnPath + new Vector3(0, CoinsYHight, 0);
		PoolManager.Pools["Coins"].Spawn(Coin.transform, CoinsdropPosition, rotation, transform);
		coordinateOnPath = iTween.PointOnPath(Path, pathPercent + (offset * 5));
		CoinsdropPosition = coordinateOnPath + new Vector3(0, CoinsYHight, 0);
		PoolManager.Pools["Coins"].Spawn(Coin.transform, CoinsdropPosition, rotation, transform);
		coordinateOnPath = iTween.PointOnPath(Path, pathPercent + (offset * 6));
		CoinsdropPosition = coordinateOnPath + new Vector3(0, CoinsYHight, 0);
		PoolManager.Pools["Coins"].Spawn(Coin.transform, CoinsdropPosition, rotation, transform);
		coordinateOnPath = iTween.PointOnPath(Path, pathPercent + (offset * 7));
		CoinsdropPosition = coordinateOnPath + new Vector3(0, CoinsYHight, 0);
		PoolManager.Pools["Coins"].Spawn(Coin.transform, CoinsdropPosition, rotation, transform);
		coordinateOnPath = iTween.PointOnPath(Path, pathPercent + (offset * 8));
		CoinsdropPosition = coordinateOnPath + new Vector3(0, CoinsYHight, 0);
		PoolManager.Pools["Coins"].Spawn(Coin.transform, CoinsdropPosition, rotation, transform);
		coordinateOnPath = iTween.PointOnPath(Path, pathPercent + (offset * 9));
		CoinsdropPosition = coordinateOnPath + new Vector3(0, CoinsYHight, 0);
		PoolManager.Pools["Coins"].Spawn(Coin.transform, CoinsdropPosition, rotation, transform);
		coordinateOnPath = iTween.PointOnPath(Path, pathPercent + (offset * 10));
		CoinsdropPosition = coordinateOnPath + new Vector3(0, CoinsYHight, 0);
		PoolManager.Pools["Coins"].Spawn(Coin.transform, CoinsdropPosition, rotation, transform);
		coordinateOnPath = iTween.PointOnPath(Path, pathPercent + (offset * 11));
		CoinsdropPosition = coordinateOnPath + new Vector3(0, CoinsYHight, 0);
		PoolManager.Pools["Coins"].Spawn(Coin.transform, CoinsdropPosition, rotation, transform);
		coordinateOnPath = iTween.PointOnPath(Path, pathPercent + (offset * 12));
		CoinsdropPosition = coordinateOnPath + new Vector3(0, CoinsYHight, 0);
		PoolManager.Pools["Coins"].Spawn(Coin.transform, CoinsdropPosition, rotation, transform);
	}

	public virtual void Main()
	{
	}
}
