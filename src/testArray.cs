/*
 * Spawns copies of one prefab at randomly chosen child points of up to four parent objects. Start
 * runs PlaceObsticals, which visits each enabled parent in order with one-second pauses and hands
 * each to SpawnFromPointsPosition. That routine rebuilds the shared SpawnPointsArray and index
 * list from the parent's children and spawns at one random child. It can also spawn a second time
 * at a different child of the same parent. The fields written during one spawn are overwritten by
 * the next.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class testArray : MonoBehaviour
{
	public GameObject prefab;
	public Array SpawnPointsArrayNumbers = new Array ();
	public Transform[] SpawnPointsArray;
	public GameObject[] SpawnPointsArrayBuiltin;

	public bool SpawnFromPos01;
	public bool SpawnFromPos02;
	public bool SpawnFromPos03;
	public bool SpawnFromPos04;

	public GameObject PositionsParent01, PositionsParent02, PositionsParent03, PositionsParent04;

	public Vector3 Position01;
	public Vector3 Position02;

	public int SpawnLength01;
	public int SpawnPick01;
	public int SpawnPickArray;

	public bool TwoObsticalsAtPointsPosition;

	public int SelectObsticle;

	public virtual IEnumerator Start ()
	{
		StartCoroutine (PlaceObsticals ());
		yield return null;
	}
	

	public virtual IEnumerator StartStart ()
	{
		yield return null;

		invok ();
	}

	public virtual void  invok ()
	{
		InvokeRepeating ("PlaceObsticals", 1, 0.5f);
	}

	public virtual IEnumerator PlaceObsticals ()
	{
		if (SpawnFromPos01) {
			yield return StartCoroutine (SpawnFromPointsPosition (PositionsParent01));
		}

		// This pause happens whether or not the first parent was enabled.
		yield return new WaitForSeconds (1);
		
		
		if (SpawnFromPos02) {
			yield return StartCoroutine (SpawnFromPointsPosition (PositionsParent02));
		}

		yield return null;

		yield return new WaitForSeconds (1);

		if (SpawnFromPos03) {
			
			yield return StartCoroutine (SpawnFromPointsPosition (PositionsParent03));
		}
		
		yield return null;
		
		yield return new WaitForSeconds (1);
		
		if (SpawnFromPos04) {
						
			yield return StartCoroutine (SpawnFromPointsPosition (PositionsParent04));
		}
	}

	public virtual IEnumerator SpawnFromPointsPosition (GameObject SpawnPointsParent)
	{
		// Nothing spawns while this object is inactive in the hierarchy.
		if (gameObject.activeInHierarchy == true) {
			SpawnPointsArray = new Transform[(SpawnPointsParent.transform.childCount)];
			SpawnPointsArrayNumbers.Clear ();
			for (int i = 0; i < SpawnPointsParent.transform.childCount; i++) {
				SpawnPointsArray [i] = SpawnPointsParent.transform.GetChild (i).transform;
				// The index list mirrors child positions, so removing an entry later excludes that
				// child from the second pick.
				SpawnPointsArrayNumbers [i] = i;
			}

			SpawnLength01 = SpawnPointsArray.Length;

			// Integer Random.Range excludes its maximum, so with 4 children the pick is 0 to 3.
			SpawnPick01 = Random.Range (0, SpawnLength01);

			SpawnPickArray = Boo.Lang.Runtime.RuntimeServices.UnboxInt32 (SpawnPointsArrayNumbers [SpawnPick01]);

			Position01 = SpawnPointsArray [SpawnPickArray].transform.position;

			var spawnPointsArrayPointofView = SpawnPointsArray [SpawnPickArray].transform.rotation;

			// Ordinary parents draw 1 to 3, the third parent 2 to 3, and the fourth always 4; each
			// value instantiates the same prefab once at the chosen point's position and rotation.
			SelectObsticle = Random.Range (1, 4);

			if (SpawnPointsParent == PositionsParent03)
								SelectObsticle = Random.Range (2, 4);
						
			if (SpawnPointsParent == PositionsParent04)
								SelectObsticle = 4;

			if (SelectObsticle == 1) {
				Instantiate (prefab, Position01, spawnPointsArrayPointofView);
			}

			if (SelectObsticle == 2) {
				Instantiate (prefab, Position01, spawnPointsArrayPointofView);
			}

			if (SelectObsticle == 3) {
				Instantiate (prefab, Position01, spawnPointsArrayPointofView);
			}

			if (SelectObsticle == 4) {
				
				Instantiate (prefab, Position01, spawnPointsArrayPointofView);
			}
			
			yield return null;

			// When enabled, a second obstacle appears with roughly 40% chance, at a child other
			// than the first. Example: with 4 children, a first pick of 1 leaves indices [0,2,3];
			// a second pick of 2 reads index 3, the fourth child.
			if (TwoObsticalsAtPointsPosition && !(Random.value <= 0.6f)) {
				SpawnPointsArrayNumbers.RemoveAt (SpawnPick01);

				SpawnLength01 = SpawnPointsArrayNumbers.length;

				SpawnPick01 = Random.Range (0, SpawnLength01);
	
				SpawnPickArray = Boo.Lang.Runtime.RuntimeServices.UnboxInt32 (SpawnPointsArrayNumbers [SpawnPick01]);
				
				if(SpawnPickArray > SpawnLength01)
					SpawnPickArray = SpawnLength01;

				Position01 = SpawnPointsArray [SpawnPickArray].transform.position;

				spawnPointsArrayPointofView = SpawnPointsArray [SpawnPickArray].transform.rotation;

				SelectObsticle = Random.Range (1, 4);

				if (SpawnPointsParent == PositionsParent03)
										SelectObsticle = Random.Range (2, 4);
							
				if (SpawnPointsParent == PositionsParent04)
										SelectObsticle = 4;

				if (SelectObsticle == 1) {
					Instantiate (prefab, Position01, spawnPointsArrayPointofView);
				}

				if (SelectObsticle == 2) {
					Instantiate (prefab, Position01, spawnPointsArrayPointofView);
				}

				if (SelectObsticle == 3) {
					Instantiate (prefab, Position01, spawnPointsArrayPointofView);
				}

				if (SelectObsticle == 4) {
					
					Instantiate (prefab, Position01, spawnPointsArrayPointofView);
				}
			}
		} 
	}

}
