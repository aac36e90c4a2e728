// Plain stand-in for the Batch push / unlock SDK: records its settings; offers come only from the host (the server's part).
using System.Collections.Generic;
using UnityEngine;

namespace Batch
{
	public delegate void RedeemAutomaticOfferHandler(Offer offer);

	public class Config
	{
		public string AndroidAPIKey;
	}

	public class PushModule
	{
		public string GCMSenderID { get; set; }
		public bool IsSetUp { get; private set; }

		public void Setup()
		{
			IsSetUp = true;
			Debug.Log("[batch] push set up, sender " + GCMSenderID);
		}
	}

	public class UnlockModule
	{
		public event RedeemAutomaticOfferHandler RedeemAutomaticOffer;

		internal void Redeem(Offer offer) { RedeemAutomaticOffer?.Invoke(offer); }
	}

	public class Feature
	{
		public string Reference { get; }
		public string Value { get; }

		public Feature(string reference, string value) { Reference = reference; Value = value; }
	}

	public class Resource
	{
		public string Reference { get; }
		public int Quantity { get; }

		public Resource(string reference, int quantity) { Reference = reference; Quantity = quantity; }
	}

	public class Offer
	{
		public List<Feature> Features { get; }
		public List<Resource> Resources { get; }

		public Offer(IEnumerable<Feature> features = null, IEnumerable<Resource> resources = null)
		{
			Features = new List<Feature>(features ?? new Feature[0]);
			Resources = new List<Resource>(resources ?? new Resource[0]);
		}
	}

	public class BatchPlugin : MonoBehaviour
	{
		public PushModule Push { get; } = new PushModule();
		public UnlockModule Unlock { get; } = new UnlockModule();
		/// <summary>The config given to StartPlugin; null until started.</summary>
		public Config StartedConfig { get; private set; }

		public void StartPlugin(Config config)
		{
			StartedConfig = config;
			Debug.Log("[batch] started with key " + config.AndroidAPIKey);
		}

		/// <summary>Host-facing: the server hands out an offer. It reaches Unlock.RedeemAutomaticOffer only once the plugin is started.</summary>
		public void DeliverOffer(Offer offer)
		{
			if (StartedConfig == null) { Debug.Log("[batch] offer dropped: plugin not started"); return; }
			Debug.Log("[batch] offer delivered");
			Unlock.Redeem(offer);
		}
	}
}
