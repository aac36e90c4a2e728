// Plain stand-in for the Prime31 Android SDKs (Etcetera alerts/web view/review, Google In-App Billing): no device,
// no store. Alerts wait for the host's answer; billing always answers unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class EtceteraAndroid
	{
		/// <summary>Buttons of the alert on screen (for the host), null when none is open.</summary>
		public static string[] AlertButtons;

		public static void showAlert(string title, string message, string positiveButton) { Show(title, message, positiveButton); }

		public static void showAlert(string title, string message, string positiveButton, string negativeButton) { Show(title, message, positiveButton, negativeButton); }

		static void Show(string title, string message, params string[] buttons)
		{
			AlertButtons = buttons;
			Debug.Log("[alert] " + title + ": " + message + " [" + string.Join("] [", buttons) + "]");
		}

		/// <summary>Host-facing: the user taps a button of the open alert. False when no alert is open or it has no such button.</summary>
		public static bool AnswerAlert(string button)
		{
			if (AlertButtons == null || Array.IndexOf(AlertButtons, button) < 0) return false;
			AlertButtons = null;
			EtceteraAndroidManager.RaiseAlertButtonClicked(button);
			return true;
		}

		public static void showWebView(string url) { Debug.Log("[web view] " + url); }

		public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isTestMode)
		{
			Debug.Log("[review prompt] " + title + ": " + message);
		}
	}

	public class EtceteraAndroidManager : MonoBehaviour
	{
		public static event Action<string> alertButtonClickedEvent;

		internal static void RaiseAlertButtonClicked(string button) { alertButtonClickedEvent?.Invoke(button); }
	}

	public class GooglePurchase
	{
		public string productId;
		public string orderId;

		public GooglePurchase(string productId) { this.productId = productId; orderId = "test-" + productId; }

		public override string ToString() { return "<GooglePurchase> productId: " + productId + ", orderId: " + orderId; }
	}

	public class GoogleIAB
	{
		public static void init(string publicKey)
		{
			Debug.Log("[billing] init");
			GoogleIABManager.RaiseBillingSupported();
		}

		public static void queryInventory(string[] skus) { Debug.Log("[billing] query inventory: " + string.Join(", ", skus)); }

		/// <summary>No payment is ever taken here: the purchase always fails (the caller set InBuy before calling).</summary>
		public static void purchaseProduct(string sku)
		{
			Debug.Log("[billing] purchase " + sku + ": not paid");
			GoogleIABManager.RaiseFailed("purchase of " + sku + " was not paid", 1);
		}

		public static void consumeProduct(string sku)
		{
			Debug.Log("[billing] consume " + sku);
			GoogleIABManager.RaiseConsume(sku);
		}
	}

	public class GoogleIABManager : MonoBehaviour
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		static readonly Dictionary<string, GooglePurchase> testBought = new Dictionary<string, GooglePurchase>();

		/// <summary>FOR TESTS ONLY: pretends the store confirmed a paid purchase. Nothing in the stand-ins or the player calls this.</summary>
		public static void RaisePurchaseSucceededForTest(GooglePurchase purchase)
		{
			testBought[purchase.productId] = purchase;
			purchaseSucceededEvent?.Invoke(purchase);
		}

		internal static void RaiseBillingSupported() { billingSupportedEvent?.Invoke(); }

		internal static void RaiseFailed(string message, int code) { purchaseFailedEvent?.Invoke(message, code); }

		internal static void RaiseConsume(string sku)
		{
			if (testBought.Remove(sku, out GooglePurchase p)) consumePurchaseSucceededEvent?.Invoke(p);
			else consumePurchaseFailedEvent?.Invoke("no purchase of " + sku + " to consume");
		}
	}
}
