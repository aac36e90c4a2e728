using System;
using UnityEngine;

/// <summary>
/// A coin from the "Coins" pool. The rider (tag "Player") collects it on touch; while the magnet
/// perk is on, a coin within MagnetRange of the rider flies to it. PauseSprite/UnPauseSprite hold
/// it still, and Unspawn returns it to the pool.
/// </summary>
[Serializable]
public class Coin : MonoBehaviour
{
	public float MagnetRange = 10f;

	// Metres a second the coin flies to the rider: faster than the bike rides, boost included.
	public float MagnetSpeed = 40f;

	// Played on the GameManager's AudioSource at its AudioCoinPitch.
	public AudioClip CoinSound;

	public bool MagnetOn;

	public bool Paused;

	private GameManager manager;

	private Transform player;

	private Collider playerBox;

	/// <summary>
	/// A coin reused from the pool starts still, whatever it was doing when it went back.
	/// </summary>
	public virtual void OnEnable()
	{
		MagnetOn = false;
		Paused = false;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			if (manager == null)
				manager = (GameManager)FindObjectOfType(typeof(GameManager));
			// Run on the manager: this coin's own coroutines stop when it goes back to the pool.
			manager.StartCoroutine(manager.CoinPickUp(1));
			manager.CoinsPitch();
			if (manager.SoundOn)
			{
				AudioSource coinAudio = manager.GetComponent<AudioSource>();
				coinAudio.pitch = manager.AudioCoinPitch;
				coinAudio.PlayOneShot(CoinSound);
			}
			Unspawn();
		}
	}

	/// <summary>
	/// CoinsMagnet sends this every second while the perk lasts, so coins that come within range
	/// later are caught too.
	/// </summary>
	public virtual void ActivatePerkMagnet()
	{
		if (player == null)
		{
			player = GameObject.FindWithTag("Player").transform;
			playerBox = player.GetComponent<Collider>();
		}
		if (Vector3.Distance(transform.position, player.position) <= MagnetRange)
			MagnetOn = true;
	}

	public virtual void DeactivatePerkMagnet()
	{
		MagnetOn = false;
	}

	public virtual void Update()
	{
		// towards the middle of the rider's box, which rises with a jump
		if (MagnetOn && !Paused)
			transform.position = Vector3.MoveTowards(transform.position, player.position + playerBox.center, MagnetSpeed * Time.deltaTime);
	}

	public virtual void PauseSprite()
	{
		Paused = true;
	}

	public virtual void UnPauseSprite()
	{
		Paused = false;
	}

	public virtual void Unspawn()
	{
		PoolManager.Pools["Coins"].Despawn(transform);
	}
}
