/*
 * Starts the Batch plugin when the scene starts and handles offers that Batch redeems
 * automatically. Each feature in such an offer is logged, and each resource whose reference
 * matches "bikedashgold03" sends a GetRewardBatch message with the value 150 to this object's
 * components.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour 
{
	public Batch.BatchPlugin BatchPlugin;

	void Start()
	{
		BatchPlugin.Push.GCMSenderID    = "YOUR_GCM_SENDER_ID";
		// The handler is attached before StartPlugin is called.
		BatchPlugin.Unlock.RedeemAutomaticOffer += BatchRedeemAutomaticOffer;
		Batch.Config config = new Batch.Config();

		config.AndroidAPIKey            = "YOUR_BATCH_API_KEY";
		BatchPlugin.Push.Setup();
		BatchPlugin.StartPlugin(config);

		UnityEngine.Debug.Log("MyBatch Start");
	}

	void BatchRedeemAutomaticOffer (Batch.Offer offer)
	{      
		
		foreach (Batch.Feature feature in offer.Features)
		{
			string featureReference = feature.Reference;
			string featureValue = feature.Value;
			UnityEngine.Debug.Log("featureReference  "+ featureReference +" value  " + featureValue);
		}
		

		foreach (Batch.Resource resource in offer.Resources)
		{
			string resourceReference = resource.Reference;
			int	   resourceQuantity = resource.Quantity;
		
			// The match ignores case, and it is tested per resource, so two matching entries send
			// the reward twice.
			if (System.String.Equals(resourceReference, "bikedashgold03", System.StringComparison.OrdinalIgnoreCase))
			{
				UnityEngine.Debug.Log("Batch Unlock");
				// DontRequireReceiver means no error is raised when no component on this object
				// has GetRewardBatch.
				SendMessage("GetRewardBatch",150,SendMessageOptions.DontRequireReceiver);
			}
		}
		                    
	}
}
