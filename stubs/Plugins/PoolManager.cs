// Stand-in for the PoolManager plugin (Path-o-logical), in the global namespace as the game files use it:
// named SpawnPools that reuse despawned instances of a prefab instead of instantiating new ones.
using System.Collections.Generic;
using UnityEngine;

public static class PoolManager
{
	public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
}

public class SpawnPoolsDict
{
	internal readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();
	public SpawnPool this[string key] => pools[key];
}

public sealed class SpawnPool : MonoBehaviour
{
	public string poolName;
	readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
	readonly Dictionary<Transform, List<Transform>> despawned = new Dictionary<Transform, List<Transform>>();

	string Key => string.IsNullOrEmpty(poolName) ? name : poolName;

	void Awake() { PoolManager.Pools.pools[Key] = this; }

	void OnDestroy()
	{
		if (PoolManager.Pools.pools.TryGetValue(Key, out var p) && ReferenceEquals(p, this)) PoolManager.Pools.pools.Remove(Key);
	}

	/// <summary>A despawned instance of the prefab, or a new one; placed, parented and activated.</summary>
	public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot, Transform parent)
	{
		Transform t = null;
		if (despawned.TryGetValue(prefab, out var idle))
			while (t == null && idle.Count > 0) { t = idle[idle.Count - 1]; idle.RemoveAt(idle.Count - 1); }
		if (t == null)
		{
			t = ((GameObject)Instantiate(prefab.gameObject, pos, rot)).transform;
			prefabOf[t] = prefab;
		}
		t.parent = parent;
		t.position = pos;
		t.rotation = rot;
		t.gameObject.SetActive(true);
		return t;
	}

	/// <summary>Deactivates the instance and moves it under parent; instances of this pool wait for reuse.</summary>
	public void Despawn(Transform instance, Transform parent)
	{
		instance.gameObject.SetActive(false);
		instance.parent = parent;
		if (!prefabOf.TryGetValue(instance, out var prefab)) return;
		if (!despawned.TryGetValue(prefab, out var idle)) despawned[prefab] = idle = new List<Transform>();
		if (!idle.Contains(instance)) idle.Add(instance);
	}

	public void Despawn(Transform instance) => Despawn(instance, transform);
}
