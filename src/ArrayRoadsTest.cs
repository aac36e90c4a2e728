/*
 * Picks road numbers at random from a UnityScript Array on key presses. W refills RoadsIndexArray
 * with nine road numbers, stores a random slot in RoadPick and that slot's number in RoadIndex. Q
 * removes the entry at that same slot and copies what is left into RoadsIndexArrayBuiltin.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class ArrayRoadsTest : MonoBehaviour
{
	public Array RoadsIndexArrayNumbers;

	public Array RoadsIndexArray;

	public Array FirstRoadsArray;

	public Array SecondRoadsArray;

	public Array CrossSectionArray;

	public int[] RoadsIndexArrayBuiltin;

	public int RoadsIndexLength;

	public int RoadPick;

	public int RoadsIndexPick;

	public int RoadIndex;

	public ArrayRoadsTest()
	{
		RoadsIndexArrayNumbers = new Array();
		RoadsIndexArray = new Array();
	}

	public virtual void Start()
	{
		FirstRoadsArray = new Array(15, 16, 19, 21, 22, 28, 29, 31, 32);
		SecondRoadsArray = new Array(23, 24, 27, 30);
		CrossSectionArray = new Array(20, 25, 26);
		RoadsIndexArray = new Array(0, 1, 2, 3);
		RoadsIndexArray = RoadsIndexArray.Concat(SecondRoadsArray);
		// From here on RoadsIndexArray refers to the FirstRoadsArray object itself, so the two
		// earlier values are discarded.
		RoadsIndexArray = FirstRoadsArray;
	}

	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.Q))
		{
			RestoreArray();
		}
		if (Input.GetKeyDown(KeyCode.W))
		{
			RoadIndexSelect();
		}
	}

	public virtual void RoadIndexSelect()
	{
		RoadsIndexArray.Clear();
		RoadsIndexArray = new Array();
		print(RoadsIndexArray.length);
		RoadsIndexArray = new Array(15, 16, 19, 21, 22, 28, 29, 31, 32);
		RoadsIndexLength = RoadsIndexArray.length;
		// Integer Range excludes its upper bound, so with nine entries RoadPick is 0 to 8; a pick
		// of 2 gives RoadIndex 19.
		RoadPick = UnityEngine.Random.Range(0, RoadsIndexLength);
		RoadsIndexPick = RuntimeServices.UnboxInt32(RoadsIndexArray[RoadPick]);
		if (RoadsIndexLength == 1)
		{
			RoadsIndexArray = new Array(0, 1, 2, 3);
		}
		RoadIndex = RoadsIndexPick;
	}

	public virtual void RestoreArray()
	{
		// Uses RoadPick from the last W press, or 0 if W was never pressed.
		RoadsIndexArray.RemoveAt(RoadPick);
		RoadsIndexArrayBuiltin = (int[])RoadsIndexArray.ToBuiltin(typeof(int));
	}
}
