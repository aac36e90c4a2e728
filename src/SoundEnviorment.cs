/*
 * Plays a random WindSounds clip on loop at volume 0.3 through the AudioSource cached in Awake,
 * and stops it on request.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class SoundEnviorment : MonoBehaviour
{
	private AudioSource myAudio;

	public AudioClip[] WindSounds;

	public virtual void Awake()
	{
		myAudio = GetComponent<AudioSource>();
	}

	public virtual void PlayWindSound()
	{
		// An empty WindSounds array makes this index 0 and throw.
		myAudio.clip = WindSounds[UnityEngine.Random.Range(0, Extensions.get_length(WindSounds))];
		myAudio.loop = true;
		myAudio.volume = 0.3f;
		myAudio.Play();
	}

	public virtual void StopSound()
	{
		myAudio.Stop();
	}
}
