using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Plays Clip on the AudioSource of this object, Delay seconds after PlaySound starts.
/// </summary>
[Serializable]
public class AudioSound : MonoBehaviour
{
	public AudioClip Clip;

	public float Delay;

	public virtual IEnumerator PlaySound()
	{
		yield return new WaitForSeconds(Delay);
		AudioSource myAudio = GetComponent<AudioSource>();
		myAudio.clip = Clip;
		myAudio.Play();
	}

	public virtual void StopSound()
	{
		GetComponent<AudioSource>().Stop();
	}
}
