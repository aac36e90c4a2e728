/*
 * Sells gold packs through the Google Play billing plugin and grants gold for rewarded videos and
 * batch rewards. A BuyGold method flags one of six packs, and onTouchBuyNowButton requests that
 * product. The purchase-success event then starts BuyGems, which credits the pack's price through
 * StarsBuy and consumes the product afterwards. StarsBuy is the one path that adds gold: it
 * updates GameManager.Money and the saved Money value and shows an alert. The Stars flags, InBuy,
 * WatchVideoTrue and BatchReward carry state from the request through to the asynchronous
 * callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;
using Prime31;

[Serializable]
public class IAP : MonoBehaviour
{
	/// <summary>
	/// Found in Start by a type lookup. StarsBuy reads and writes its Money and NoAds.
	/// </summary>
	public GameManager manager;

	public bool RemoveAdsButton;

	/// <summary>
	/// Gold credited per pack. Number N pairs with StarsN and with product id suffix N.
	/// </summary>
	public int StarPrice01;

	public int StarPrice02;

	public int StarPrice03;

	public int StarPrice04;

	public int StarPrice05;

	public int StarPrice06;

	/// <summary>
	/// The selected pack. Each BuyGold method sets exactly one flag and WatchVideo clears all of
	/// them. The flags stay set until the next selection, so BuyGems credits whichever pack was
	/// chosen last.
	/// </summary>
	public bool Stars01;

	public bool Stars02;

	public bool Stars03;

	public bool Stars04;

	public bool Stars05;

	public bool Stars06;

	public int Money;

	/// <summary>
	/// Blocks a second purchase request. It is set in onTouchBuyNowButton and cleared by StarsBuy,
	/// purchaseFailedEvent and billingNotSupportedEvent.
	/// </summary>
	public bool InBuy;

	public AudioClip ButtonSound;

	public AudioClip BoughtSound;

	public AudioClip RewardSound;

	public string[] productIdentifiers;

	public int VideoReward;

	public ChartboostExampleMy ChartboostScript;

	public UnityAdsExample UnityAdsMy;

	/// <summary>
	/// Marks the current grant as a video reward, so StarsBuy leaves NoAds unchanged.
	/// </summary>
	public bool WatchVideoTrue;

	/// <summary>
	/// Alternates ad providers in WatchVideo: a value of -1 selects ChartboostScript, and any other
	/// value selects UnityAdsMy.
	/// </summary>
	public int AdCounter;

	/// <summary>
	/// Switches the StarsBuy alert to the batch message. StarsBuy clears it when it finishes.
	/// </summary>
	public bool BatchReward;

	public IAP()
	{
		VideoReward = 5;
	}

	/// <summary>
	/// Handlers are added on each enable and removed in OnDisable. Removing a freshly built
	/// delegate still works because delegate equality compares target and method, so handlers never
	/// double up across enable cycles.
	/// </summary>
	public virtual void OnEnable()
	{
		GoogleIABManager.billingSupportedEvent += new Action(billingSupportedEvent);
		GoogleIABManager.billingNotSupportedEvent += new Action<string>(billingNotSupportedEvent);
		GoogleIABManager.queryInventoryFailedEvent += new Action<string>(queryInventoryFailedEvent);
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += new Action<string, string>(purchaseCompleteAwaitingVerificationEvent);
		GoogleIABManager.purchaseSucceededEvent += new Action<GooglePurchase>(purchaseSucceededEvent);
		GoogleIABManager.purchaseFailedEvent += new Action<string, int>(purchaseFailedEvent);
		GoogleIABManager.consumePurchaseSucceededEvent += new Action<GooglePurchase>(consumePurchaseSucceededEvent);
		GoogleIABManager.consumePurchaseFailedEvent += new Action<string>(consumePurchaseFailedEvent);
	}

	public virtual void OnDisable()
	{
		GoogleIABManager.billingSupportedEvent -= new Action(billingSupportedEvent);
		GoogleIABManager.billingNotSupportedEvent -= new Action<string>(billingNotSupportedEvent);
		GoogleIABManager.queryInventoryFailedEvent -= new Action<string>(queryInventoryFailedEvent);
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= new Action<string, string>(purchaseCompleteAwaitingVerificationEvent);
		GoogleIABManager.purchaseSucceededEvent -= new Action<GooglePurchase>(purchaseSucceededEvent);
		GoogleIABManager.purchaseFailedEvent -= new Action<string, int>(purchaseFailedEvent);
		GoogleIABManager.consumePurchaseSucceededEvent -= new Action<GooglePurchase>(consumePurchaseSucceededEvent);
		GoogleIABManager.consumePurchaseFailedEvent -= new Action<string>(consumePurchaseFailedEvent);
	}

	public virtual void Start()
	{
		string publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		GoogleIAB.init(publicKey);
		// The six product ids follow the same order as the packs. They are queried at startup
		// before any purchase is made.
		productIdentifiers = (string[])new UnityScript.Lang.Array(new object[6] { "bikedashgold01", "bikedashgold02", "bikedashgold03", "bikedashgold04", "bikedashgold05", "bikedashgold06" }).ToBuiltin(typeof(string));
		GoogleIAB.queryInventory(productIdentifiers);
		manager = (GameManager)UnityEngine.Object.FindObjectOfType(typeof(GameManager));
		// Writes firstLaunch only when it is absent, so later launches leave it at 1.
		if (!CryptoPlayerPrefs.HasKey("firstLaunch"))
		{
			CryptoPlayerPrefs.SetInt("firstLaunch", 1);
		}
	}

	/// <summary>
	/// Plays the click, waits half a second, then starts the purchase with the current flags; that
	/// call plays the click again.
	/// </summary>
	public virtual IEnumerator ButtonPress()
	{
		AudioSource.PlayClipAtPoint(ButtonSound, Camera.main.transform.position);
		yield return new UnityEngine.WaitForSeconds(0.5f);
		StartCoroutine_Auto(onTouchBuyNowButton());
	}

	/// <summary>
	/// Each BuyGoldNN clears the video flag, selects its own pack and starts the purchase request.
	/// </summary>
	public virtual void BuyGold01()
	{
		WatchVideoTrue = false;
		Stars01 = true;
		Stars02 = false;
		Stars03 = false;
		Stars04 = false;
		Stars05 = false;
		Stars06 = false;
		StartCoroutine_Auto(onTouchBuyNowButton());
	}

	public virtual void BuyGold02()
	{
		WatchVideoTrue = false;
		Stars01 = false;
		Stars02 = true;
		Stars03 = false;
		Stars04 = false;
		Stars05 = false;
		Stars06 = false;
		StartCoroutine_Auto(onTouchBuyNowButton());
	}

	public virtual void BuyGold03()
	{
		WatchVideoTrue = false;
		Stars01 = false;
		Stars02 = false;
		Stars03 = true;
		Stars04 = false;
		Stars05 = false;
		Stars06 = false;
		StartCoroutine_Auto(onTouchBuyNowButton());
	}

	public virtual void BuyGold04()
	{
		WatchVideoTrue = false;
		Stars01 = false;
		Stars02 = false;
		Stars03 = false;
		Stars04 = true;
		Stars05 = false;
		Stars06 = false;
		StartCoroutine_Auto(onTouchBuyNowButton());
	}

	public virtual void BuyGold05()
	{
		WatchVideoTrue = false;
		Stars01 = false;
		Stars02 = false;
		Stars03 = false;
		Stars04 = false;
		Stars05 = true;
		Stars06 = false;
		StartCoroutine_Auto(onTouchBuyNowButton());
	}

	public virtual void BuyGold06()
	{
		WatchVideoTrue = false;
		Stars01 = false;
		Stars02 = false;
		Stars03 = false;
		Stars04 = false;
		Stars05 = false;
		Stars06 = true;
		StartCoroutine_Auto(onTouchBuyNowButton());
	}

	public virtual IEnumerator onTouchBuyNowButton()
	{
		AudioSource.PlayClipAtPoint(ButtonSound, Camera.main.transform.position);
		// While InBuy is set, only the sound plays and the request is dropped. After a BuyGold
		// call only one Stars flag is true, so one product is requested.
		if (!InBuy)
		{
			InBuy = true;
			// With RemoveAdsButton set, the request is delayed by half a second.
			if (RemoveAdsButton)
			{
				yield return new UnityEngine.WaitForSeconds(0.5f);
			}
			if (Stars01)
			{
				GoogleIAB.purchaseProduct("bikedashgold01");
			}
			if (Stars02)
			{
				GoogleIAB.purchaseProduct("bikedashgold02");
			}
			if (Stars03)
			{
				GoogleIAB.purchaseProduct("bikedashgold03");
			}
			if (Stars04)
			{
				GoogleIAB.purchaseProduct("bikedashgold04");
			}
			if (Stars05)
			{
				GoogleIAB.purchaseProduct("bikedashgold05");
			}
			if (Stars06)
			{
				GoogleIAB.purchaseProduct("bikedashgold06");
			}
		}
	}

	public virtual void purchaseSucceededEvent(GooglePurchase purchase)
	{
		Debug.Log(RuntimeServices.op_Addition("purchaseSucceededEvent: ", purchase));
		// Gold is granted in BuyGems rather than here, and the product is consumed afterwards.
		StartCoroutine_Auto(BuyGems());
	}

	public virtual void consumePurchaseSucceededEvent(GooglePurchase purchase)
	{
		Debug.Log(RuntimeServices.op_Addition("consumePurchaseSucceededEvent: ", purchase));
	}

	public virtual IEnumerator BuyGems()
	{
		// Each grant is awaited before consumeProduct, so the gold is saved before the purchase is
		// consumed.
		if (Stars01)
		{
			yield return StartCoroutine(StarsBuy(StarPrice01));
			GoogleIAB.consumeProduct("bikedashgold01");
		}
		if (Stars02)
		{
			yield return StartCoroutine(StarsBuy(StarPrice02));
			GoogleIAB.consumeProduct("bikedashgold02");
		}
		if (Stars03)
		{
			yield return StartCoroutine(StarsBuy(StarPrice03));
			GoogleIAB.consumeProduct("bikedashgold03");
		}
		if (Stars04)
		{
			yield return StartCoroutine(StarsBuy(StarPrice04));
			GoogleIAB.consumeProduct("bikedashgold04");
		}
		if (Stars05)
		{
			yield return StartCoroutine(StarsBuy(StarPrice05));
			GoogleIAB.consumeProduct("bikedashgold05");
		}
		if (Stars06)
		{
			yield return StartCoroutine(StarsBuy(StarPrice06));
			GoogleIAB.consumeProduct("bikedashgold06");
		}
	}

	public virtual void WatchVideo()
	{
		WatchVideoTrue = true;
		Stars01 = false;
		Stars02 = false;
		Stars03 = false;
		Stars04 = false;
		Stars05 = false;
		Stars06 = false;
		AudioSource.PlayClipAtPoint(ButtonSound, Camera.main.transform.position);
		// Example: AdCounter 0 shows UnityAdsMy and sets -1. The next call shows ChartboostScript
		// and sets 0, so the providers alternate.
		if (AdCounter == -1)
		{
			ChartboostScript.ShowRewardedVideo();
			Debug.Log("iap ShowRewardedVideo");
			AdCounter++;
		}
		else if (AdCounter != -1)
		{
			UnityAdsMy.ShowRewardedAd();
			AdCounter = -1;
		}
	}

	public virtual IEnumerator VideoWatchReward()
	{
		// WatchVideoTrue is still set from WatchVideo, so this grant does not turn on NoAds.
		yield return StartCoroutine(StarsBuy(VideoReward));
	}

	public virtual void GetRewardBatch(int RewardAmount)
	{
		BatchReward = true;
		// Started without waiting for it. BatchReward switches the alert text inside StarsBuy.
		StartCoroutine(StarsBuy(RewardAmount));
	}

	public virtual IEnumerator StarsBuy(int MoneyAmount)
	{
		CryptoPlayerPrefs.GetInt("Money");
		// The new total is taken from manager.Money before the 0.2 s wait. Example: 100 plus a
		// pack of 5 gives 105, which is written to both the manager and the saved prefs.
		Money = manager.Money;
		int MoneyBought = Money + MoneyAmount;
		yield return new UnityEngine.WaitForSeconds(0.2f);
		manager.Money = MoneyBought;
		CryptoPlayerPrefs.SetInt("Money", MoneyBought);
		AudioSource.PlayClipAtPoint(BoughtSound, Camera.main.transform.position);
		if (!BatchReward)
		{
			EtceteraAndroid.showAlert(RuntimeServices.op_Addition(MoneyAmount, " Gold Added"), " ", "OK");
		}
		else if (BatchReward)
		{
			EtceteraAndroid.showAlert("Congrats! :)", " You've unlocked 150 GOLD thanks to AppGratis", "OK");
			BatchReward = false;
			AudioSource.PlayClipAtPoint(RewardSound, Camera.main.transform.position);
		}
		BatchReward = false;
		manager.MoneyMenuUpdate();
		InBuy = false;
		Debug.Log(RuntimeServices.op_Addition(MoneyAmount, " Cash Pack Bought - finished "));
		// Every grant that is not a video reward, including packs and batch rewards, turns on
		// NoAds and saves it.
		if (!WatchVideoTrue && !manager.NoAds)
		{
			Debug.Log("removed ads = true");
			CryptoPlayerPrefs.SetInt("NoAds", 1);
			manager.NoAds = true;
		}
		WatchVideoTrue = false;
	}

	public virtual void purchaseFailedEvent(string error, int response)
	{
		Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("purchaseFailedEvent: ", error), ", response: "), response));
		// Clearing InBuy lets the player retry.
		InBuy = false;
	}

	public virtual void billingNotSupportedEvent(string error)
	{
		Debug.Log(RuntimeServices.op_Addition("billingNotSupportedEvent: ", error));
		InBuy = false;
	}

	public virtual void billingSupportedEvent()
	{
		Debug.Log("billingSupportedEvent");
	}

	public virtual void queryInventoryFailedEvent(string error)
	{
		Debug.Log(RuntimeServices.op_Addition("queryInventoryFailedEvent: ", error));
	}

	public virtual void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
	{
		Debug.Log("purchaseCompleteAwaitingVerificationEvent");
	}

	public virtual void consumePurchaseFailedEvent(string error)
	{
		Debug.Log(RuntimeServices.op_Addition("consumePurchaseFailedEvent: ", error));
	}

	public virtual void Main()
	{
	}
}
