/*
 * Each time the object is enabled, both obstacles are hidden and then one of them, chosen at
 * random, is shown; UnspawnObsticalNow just hides both.
 */
using System;
using UnityEngine;

[Serializable]
public class ObsticalShowswitch : MonoBehaviour
{
	public GameObject Obsticale01 ;
	public GameObject Obsticale02 ;
	public int ObsticaleChoice ;

	public virtual void UnspawnObsticalNow ()
	{
		Obsticale01.SetActive(false);
		Obsticale02.SetActive(false);
	}

	public virtual void OnEnable ()
	{
		Obsticale();
	}

	public virtual void Obsticale ()
	{
		Obsticale01.SetActive(false);
		Obsticale02.SetActive(false);
		// With int arguments Range excludes the upper bound, so the choice is 1 or 2 with equal
		// odds.
		ObsticaleChoice = UnityEngine.Random.Range(1, 3);
		if (ObsticaleChoice == 1) {
			Obsticale01.SetActive(true);
			Obsticale02.SetActive(false);
		}
		if (ObsticaleChoice == 2) {
			Obsticale02.SetActive(true);
			Obsticale01.SetActive(false);
		}
	}
}
