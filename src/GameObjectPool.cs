using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using Boo.Lang;
using UnityEngine;


/// <summary>Manages a pool of GameObjects for efficient reuse.</summary>
[Serializable]
public class GameObjectPool
{
	/// <summary>
	/// Every created instance stays in all, and available holds only returned ones. The active
	/// count is their difference.
	/// </summary>
	private GameObject prefab;
	private Stack available;
	private ArrayList all;
	private ICallable initializationFunction;
	private bool setActiveRecursively;

	//  Constructor:
	public GameObjectPool (GameObject prefab, int initialCapacity, ICallable initializationFunction, bool setActiveRecursively)
	{
		this.prefab = prefab;
		//    Allocate a new stack and list:
		//  Initial capacity is a hint only.
		if (initialCapacity > 0) {
			available = new Stack(initialCapacity);
			all = new ArrayList(initialCapacity);
		} else {
			available = new Stack();
			all = new ArrayList();
		}
		//  Cache a reference to the initialization function.
		this.initializationFunction = initializationFunction;
		//  Cache the value of setActiveRecursively.
		this.setActiveRecursively = setActiveRecursively;
	}

	//  Retrieve an instance:
	public virtual GameObject Spawn (Vector3 position, Quaternion rotation, bool FromCC)
	{
		GameObject obj = null;
		//  If none are available, create and configure a new one on the fly
		//  and hand it back immediately:
		if (available.Count == 0) {
			obj = (UnityEngine.Object.Instantiate(prefab, position, rotation) as GameObject);

			// Only invoke the function if it's valid.
			if (!(RuntimeServices.EqualityOperator(initializationFunction, null))) {
				initializationFunction.Call(new object[]{obj});
				// FromCC activates only when an initialization function is set. Otherwise the new
				// object keeps the prefab's active state.
				if (FromCC) SetActiveFunction(obj, true);
			}
			all.Add(obj);

		} else {
			//  Otherwise, reuse an instance:
			object objectAux = available.Pop();
			if (!(objectAux is GameObject)) objectAux = RuntimeServices.Coerce(objectAux, typeof(GameObject));
			obj = (GameObject)objectAux;
			Transform objtransform = obj.transform;
			objtransform.position = position;
			objtransform.rotation = rotation;

			// Reactivating runs OnEnable again on the instance's scripts, so per-spawn setup
			// belongs there.
			SetActiveFunction(obj, true);

		}
		return obj;
	}

	//  Return an instance to the pool:
	public virtual bool Unspawn (GameObject obj)
	{
		bool unspawned;
		// A second return of the same object is refused and gives false, so one instance is never
		// handed out twice. The Contains check scans the whole stack.
		if ((available.Contains(obj)) == false) {
			available.Push(obj);
			//  Perform any required cleanup on the object:
			SetActiveFunction(obj, false);
			unspawned = true;
		} else {
			unspawned = false;
		}
		return unspawned;
	}



	//  Allocate a certain number of instances, 
	//  but don't activate them yet:
	public virtual void PrePopulate (int count)
	{
		// All objects are spawned before any is returned, so none is reused inside the loop. Count
		// 3 on an empty pool leaves 3 created and 3 available. A negative count throws here.
		GameObject[] objects = new GameObject[count];
		for (int i = 0; i < count; i++) {
			objects[i] = Spawn(Vector3.zero, Quaternion.identity, false);

			SetActiveFunction(objects[i], false);

		}
		for (int i = 0; i < count; i++)
			Unspawn(objects[i]);
	}

	//  Unspawns all spawned instances of this pool:
	public virtual void UnspawnAll ()
	{
		GameObject obj;

		var _enumerator = UnityRuntimeServices.GetEnumerator(all);
		while (_enumerator.MoveNext()) {
			object objectAux = _enumerator.Current;
			if (!(objectAux is GameObject)) objectAux = RuntimeServices.Coerce(objectAux, typeof(GameObject));
			obj = (GameObject)objectAux;
			// Inactive objects are skipped and treated as already returned.
			if (obj.activeInHierarchy) {
				Unspawn(obj);
				//  Allow collection to continue.
				UnityRuntimeServices.Update(_enumerator, obj);
			}
		}
	}
	//  Destroy all instances and empty the pool:
	public virtual void Clear ()
	{
		//  Return all objects to the pool:
		UnspawnAll();
		// Only references are dropped, and the instances stay in the scene.
		available.Clear();
		all.Clear();
	}

	//  Property accessors for pool statistics
	public virtual int GetActiveCount ()
	{
		// Example: 5 created and 2 returned gives 3 active.
		return all.Count - available.Count;
	}

	public virtual int GetAvailableCount ()
	{
		return available.Count;
	}

	public virtual GameObject GetPrefab ()
	{
		return prefab;
	}



	//  Execute a function against every single object in the pool.
	public virtual void ForEach (ICallable func, bool activeOnly)
	{
		GameObject obj;
		var _enumerator = UnityRuntimeServices.GetEnumerator(all);
		while (_enumerator.MoveNext()) {
			object objectAux = _enumerator.Current;
			if (!(objectAux is GameObject)) objectAux = RuntimeServices.Coerce(objectAux, typeof(GameObject));
			obj = (GameObject)objectAux;
			// With activeOnly false, func also runs on pooled, inactive objects.
			if (!activeOnly || obj.activeInHierarchy) {
				func.Call(new object[]{obj});
				//  Allow collection to continue.
				UnityRuntimeServices.Update(_enumerator, obj);
			}
		}
	}



	private void SetActiveFunction (GameObject obj, bool val)
	{
		obj.SetActive(val);
	}
}
