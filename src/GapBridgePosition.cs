/*
 * Picks a random layout each time the object is enabled. With TunnelWallObstical set,
 * TunnelWallPos moves this object to the world x of one of three obstacle markers. Otherwise the
 * BridgePosition coroutine spreads its work over several frames. It slides Bridge to one of three
 * local x offsets, and in tunnel mode it shows the matching rock block. Without a tunnel block it
 * then resets the breakable pieces. BridgeChoice holds the latest pick for both paths.
 * BridgeColapse is a separate coroutine that makes one of the three pieces fall.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class GapBridgePosition : MonoBehaviour
{
	public GameObject Bridge;

	/// <summary>
	/// Holds the last random pick, 1 to 3. TunnelWallPos and BridgePosition both overwrite it.
	/// </summary>
	public int BridgeChoice;

	public bool TunnelBlock;

	public GameObject TunnelRockBlockRight;

	public GameObject TunnelRockBlockMid;

	public GameObject TunnelRockBlockLeft;

	public GameObject TunnelObsticalRight01;

	public GameObject TunnelObsticalRight02;

	public GameObject TunnelObsticalLeft01;

	public GameObject TunnelObsticalLeft02;

	public float BridgeOffset01;

	public float BridgeOffset02;

	public float BridgeOffset03;

	/// <summary>
	/// Zero means no part has been chosen. BridgeColapse sets it to 1, 2 or 3 one frame later,
	/// naming the piece that falls.
	/// </summary>
	public int BridgeColapsePart;

	public GameObject BridgeBreak01;

	public GameObject BridgeBreakNoAnimation01;

	public GameObject BridgeBreak02;

	public GameObject BridgeBreakNoAnimation02;

	public GameObject BridgeBreak03;

	public GameObject BridgeBreakNoAnimation03;

	public GameObject Trigger01;

	public GameObject Trigger02;

	public GameObject Trigger03;

	/// <summary>
	/// Chooses the path OnEnable takes: true repositions this object, false runs BridgePosition.
	/// </summary>
	public bool TunnelWallObstical;

	public GameObject ObsticalPos01;

	public GameObject ObsticalPos02;

	public GameObject ObsticalPos03;

	/// <summary>
	/// The two tests are complementary, so exactly one path runs. OnEnable fires on every
	/// re-enable, so a reused object rolls a new layout each time.
	/// </summary>
	public virtual void OnEnable()
	{
		if (!TunnelWallObstical)
		{
			StartCoroutine_Auto(BridgePosition());
		}
		if (TunnelWallObstical)
		{
			TunnelWallPos();
		}
	}

	public virtual void TunnelWallPos()
	{
		// The integer Random.Range excludes its max, so this yields 1, 2 or 3 with equal chance.
		// Only x is replaced; y and z keep their current values.
		BridgeChoice = UnityEngine.Random.Range(1, 4);
		if (BridgeChoice == 1)
		{
			float x = ObsticalPos01.transform.position.x;
			Vector3 position = transform.position;
			position.x = x;
			transform.position = position;
		}
		if (BridgeChoice == 2)
		{
			float x = ObsticalPos02.transform.position.x;
			Vector3 position = transform.position;
			position.x = x;
			transform.position = position;
		}
		if (BridgeChoice == 3)
		{
			float x = ObsticalPos03.transform.position.x;
			Vector3 position = transform.position;
			position.x = x;
			transform.position = position;
		}
	}

	public virtual IEnumerator BridgePosition()
	{
		// All three blocks are hidden first, so at most one is active after the pick below.
		if (TunnelBlock)
		{
			TunnelRockBlockRight.SetActive(false);
			TunnelRockBlockMid.SetActive(false);
			TunnelRockBlockLeft.SetActive(false);
		}
		// The lane is chosen and applied on the frame after the blocks are hidden.
		yield return null;
		BridgeChoice = UnityEngine.Random.Range(1, 4);
		if (BridgeChoice == 1)
		{
			Vector3 localPosition = Bridge.transform.localPosition;
			localPosition.x = BridgeOffset01;
			Bridge.transform.localPosition = localPosition;
			if (TunnelBlock)
			{
				Vector3 localScale = Bridge.transform.localScale;
				// Outer lanes 1 and 3 stretch the bridge to x scale 3, while lane 2 sets 1. Scale
				// is only touched in tunnel mode; otherwise it keeps its previous value.
				localScale.x = 3f;
				Bridge.transform.localScale = localScale;
				TunnelRockBlockRight.SetActive(true);
			}
		}
		if (BridgeChoice == 2)
		{
			Vector3 localPosition = Bridge.transform.localPosition;
			localPosition.x = BridgeOffset02;
			Bridge.transform.localPosition = localPosition;
			if (TunnelBlock)
			{
				Vector3 localScale = Bridge.transform.localScale;
				localScale.x = 1f;
				Bridge.transform.localScale = localScale;
				TunnelRockBlockMid.SetActive(true);
			}
		}
		// Catches 3, the highest value Range(1, 4) returns here.
		if (BridgeChoice >= 3)
		{
			Vector3 localPosition = Bridge.transform.localPosition;
			localPosition.x = BridgeOffset03;
			Bridge.transform.localPosition = localPosition;
			if (TunnelBlock)
			{
				Vector3 localScale = Bridge.transform.localScale;
				localScale.x = 3f;
				Bridge.transform.localScale = localScale;
				TunnelRockBlockLeft.SetActive(true);
			}
		}
		yield return null;
		// Collapse state is cleared. Without a tunnel block, all static pieces are shown. Each
		// fall clip is then rewound to time 0, played for one frame and stopped, one piece per
		// frame, before the triggers are turned off.
		BridgeColapsePart = 0;
		if (!TunnelBlock)
		{
			BridgeBreakNoAnimation01.SetActive(true);
			BridgeBreakNoAnimation02.SetActive(true);
			BridgeBreakNoAnimation03.SetActive(true);
			BridgeBreak01.GetComponent<Animation>()["BridgeFall01"].time = 0f;
			BridgeBreak01.GetComponent<Animation>().Play("BridgeFall01");
			yield return null;
			BridgeBreak01.GetComponent<Animation>().Stop("BridgeFall01");
			BridgeBreak02.GetComponent<Animation>()["BridgeFall02"].time = 0f;
			BridgeBreak02.GetComponent<Animation>().Play("BridgeFall02");
			yield return null;
			BridgeBreak02.GetComponent<Animation>().Stop("BridgeFall02");
			BridgeBreak03.GetComponent<Animation>()["BridgeFall03"].time = 0f;
			BridgeBreak03.GetComponent<Animation>().Play("BridgeFall03");
			yield return null;
			BridgeBreak03.GetComponent<Animation>().Stop("BridgeFall03");
			Trigger01.SetActive(false);
			Trigger02.SetActive(false);
			Trigger03.SetActive(false);
		}
	}

	/// <summary>
	/// On the first frame it shows every static piece and disables every trigger. On the next frame
	/// it picks one part to animate. Example: a pick of 2 plays BridgeFall02, enables Trigger02 and
	/// hides BridgeBreakNoAnimation02, so only that piece falls.
	/// </summary>
	public virtual IEnumerator BridgeColapse()
	{
		BridgeColapsePart = 0;
		BridgeBreakNoAnimation01.SetActive(true);
		BridgeBreakNoAnimation02.SetActive(true);
		BridgeBreakNoAnimation03.SetActive(true);
		Trigger01.SetActive(false);
		Trigger02.SetActive(false);
		Trigger03.SetActive(false);
		yield return null;
		BridgeColapsePart = UnityEngine.Random.Range(1, 4);
		if (BridgeColapsePart == 1)
		{
			BridgeBreak01.GetComponent<Animation>().Play("BridgeFall01");
			Trigger01.SetActive(true);
			BridgeBreakNoAnimation01.SetActive(false);
		}
		if (BridgeColapsePart == 2)
		{
			BridgeBreak02.GetComponent<Animation>().Play("BridgeFall02");
			Trigger02.SetActive(true);
			BridgeBreakNoAnimation02.SetActive(false);
		}
		if (BridgeColapsePart == 3)
		{
			BridgeBreak03.GetComponent<Animation>().Play("BridgeFall03");
			Trigger03.SetActive(true);
			BridgeBreakNoAnimation03.SetActive(false);
		}
	}

	public virtual void Main()
	{
	}
}
