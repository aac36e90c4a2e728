/*
 * Relays coin pause, resume and magnet-perk messages to this object and its children;
 * SendPerkMagnetOn keeps the magnet on for PerkTime seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class CoinsMagnet : MonoBehaviour
{
	public bool PerkMagnetTrue;

	public virtual void Start()
	{
	}

	public virtual void PauseCoins()
	{
		BroadcastMessage("PauseSprite", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void UnPauseCoins()
	{
		BroadcastMessage("UnPauseSprite", SendMessageOptions.DontRequireReceiver);
	}

	public virtual IEnumerator SendPerkMagnetOn(float PerkTime)
	{
		PerkMagnetTrue = true;
		// Broadcasts at once and then every second until PerkTime ends.
		InvokeRepeating("MagnetSend", 0, 1);
		yield return new WaitForSeconds(PerkTime);
		CancelInvoke("MagnetSend");
		EndMagnetSend();
	}

	public virtual void MagnetSend()
	{
		BroadcastMessage("ActivatePerkMagnet", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void EndMagnetSend()
	{
		PerkMagnetTrue = false;
		BroadcastMessage("DeactivatePerkMagnet", SendMessageOptions.DontRequireReceiver);
		// Cancelling here also stops the repeat when EndMagnetSend is called before the coroutine
		// ends.
		CancelInvoke("MagnetSend");
	}

	public virtual void Main()
	{
	}
}
