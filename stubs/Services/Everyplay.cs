// Plain stand-in for the Everyplay gameplay-recording SDK: keeps the recording state and metadata, prints each step.
using System.Collections.Generic;
using UnityEngine;

public class Everyplay : MonoBehaviour
{
	public static bool IsRecording;
	public static bool IsPaused;
	public static bool HasRecording;
	public static readonly Dictionary<string, object> Metadata = new Dictionary<string, object>();

	public static void StartRecording()
	{
		IsRecording = true;
		IsPaused = false;
		Debug.Log("[everyplay] recording started");
	}

	public static void StopRecording()
	{
		if (IsRecording) HasRecording = true;
		IsRecording = IsPaused = false;
		Debug.Log("[everyplay] recording stopped");
	}

	public static void PauseRecording()
	{
		IsPaused = IsRecording;
		Debug.Log("[everyplay] recording paused");
	}

	public static void ResumeRecording()
	{
		IsPaused = false;
		Debug.Log("[everyplay] recording resumed");
	}

	public static void SetMetadata(string key, object val)
	{
		Metadata[key] = val;
		Debug.Log("[everyplay] metadata " + key + " = " + val);
	}

	public static void PlayLastRecording()
	{
		Debug.Log(HasRecording ? "[everyplay] playing last recording" : "[everyplay] no recording to play");
	}

	public static void ShowSharingModal() { Debug.Log("[everyplay] sharing dialog"); }
}
