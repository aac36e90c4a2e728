/*
 * Registers the path with WaypointManager under a name built from the current time of day, hands
 * it to PlayerHoMove by that name, then sends StartMove to Player.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class SWpathmover : MonoBehaviour
{
	public GameObject path;

	public GameObject Player;

	public hoMove PlayerHoMove;

	public virtual void Start()
	{
		path.name = RuntimeServices.op_Addition("RuntimePath@", System.DateTime.Now.TimeOfDay);
		WaypointManager.AddPath(path);
		PlayerHoMove.SetPath(WaypointManager.Paths[path.name]);
		WaypointManager.AddPath(path);
		Player.SendMessage("StartMove");
	}
}
