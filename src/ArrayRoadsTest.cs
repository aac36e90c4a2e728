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

	/// <summary>
	/// Both arrays are created at construction, so they are not null before Start runs.
	/// </summary>
	public ArrayRoadsTest()
	{
		RoadsIndexArrayNumbers = new Array();
		RoadsIndexArray = new Array();
	}

	public virtual void Start()
	{
		FirstRoadsArray = new Array((object)15, (object)16, (object)19, (object)21, (object)22, (object)28, (object)29, (object)31, (object)32);
		SecondRoadsArray = new Array((object)23, (object)24, (object)27, (object)30);
		CrossSectionArray = new Array((object)20, (object)25, (object)26);
		RoadsIndexArray = new Array((object)0, (object)1, (object)2, (object)3);
		RoadsIndexArray = RoadsIndexArray.Concat(SecondRoadsArray);
		RoadsIndexArray = FirstRoadsArray;
	}

	/// <summary>
	/// Test keys: W picks a road and Q removes the last picked slot.
	/// </summary>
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
		RoadsIndexArray = new Array((object)15, (object)16, (object)19, (object)21, (object)22, (object)28, (object)29, (object)31, (object)32);
		RoadsIndexLength = RoadsIndexArray.length;
		RoadPick = UnityEngine.Random.Range(0, RoadsIndexLength);
		// The array holds boxed objects, so every entry has to be an int.
		RoadsIndexPick = RuntimeServices.UnboxInt32(RoadsIndexArray[RoadPick]);
		if (RoadsIndexLength == 1)
		{
			RoadsIndexArray = new Array((object)0, (object)1, (object)2, (object)3);
		}
		// RoadIndex holds the road number itself, not its position in the array.
		RoadIndex = RoadsIndexPick;
	}

	/// <summary>
	/// Removes the entry at the last picked position. Pressing Q again without W removes whatever
	/// has moved into that slot.
	/// </summary>
	public virtual void RestoreArray()
	{
		RoadsIndexArray.RemoveAt(RoadPick);
		// ToBuiltin(int) needs every remaining entry to be an int.
		RoadsIndexArrayBuiltin = (int[])RoadsIndexArray.ToBuiltin(typeof(int));
	}
}
