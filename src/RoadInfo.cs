using System;
using UnityEngine;

/// <summary>
/// Marks whether the tutorial runs on this road piece; GameManager sets it with the tutorial toggle.
/// </summary>
[Serializable]
public class RoadInfo : MonoBehaviour
{
	public bool TutorialOn;
}
