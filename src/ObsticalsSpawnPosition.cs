/*
 * Marker component with no members or behaviour of its own.
 */
using System;
using UnityEngine;


[Serializable]
public class ObsticalsSpawnPosition : MonoBehaviour
{
}
