/*
 * Drives one entry in an in-game shop. It reads ownership, the equipped index and the upgrade
 * stage from CryptoPlayerPrefs, decides which button panel is visible, and runs the purchase,
 * upgrade, equip and coin-pack flows. Awake writes first-run defaults and calls Start, so the
 * ItemType flags exist before OnEnable calls ItemState. ItemState passes through IsItemUnlocked,
 * IsItemActive and CheackUpgradeState to one of the panel methods. Buy and upgrade requests open
 * an EtceteraAndroid alert, and the confirmation comes back through OnAlertBuyButtonClicked to
 * BuyItemYes, UpgradeItemYes or BuyCoinsYes. Each of these writes coins, stage or ownership to
 * prefs and the shared GameManager.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using Prime31;

[Serializable]
public class ShopItem : MonoBehaviour
{
	
	public string ItemName;
	/// <summary>
	/// Position within its ItemType; together with ItemType it forms the prefs keys. For example,
	/// type 1 with index 3 gives "Item13" for ownership, while "Item1" stores the equipped index.
	/// </summary>
	public int ItemIndex;
	/// <summary>
	/// Cost in coins for ordinary items; for a coin pack (Coins set) it is a cost in Money, which
	/// BuyCoins and BuyCoinsYes compare and subtract.
	/// </summary>
	public int ItemPrice;
	/// <summary>
	/// Coins added to the manager when this coin pack is bought.
	/// </summary>
	public int CoinsValue;
	/// <summary>
	/// Marks a coin pack: confirmation goes to BuyCoinsYes and the alert quotes the price in Gold
	/// Bars.
	/// </summary>
	public bool Coins ;
	/// <summary>
	/// Set while BuyCoinsYes updates the balances, so a nested call does nothing.
	/// </summary>
	public bool InBuy ;
	/// <summary>
	/// Forced true in Start for ItemType 5 and 6; moves the item from the buy/equip panels to the
	/// upgrade panels.
	/// </summary>
	public bool Upgradable;
	/// <summary>
	/// Prices for stages 1 to 4; CheackUpgradeState copies the one for the current stage into
	/// CurrentUpgradePrice.
	/// </summary>
	public int ItemPriceUpgrade01;
	public int ItemPriceUpgrade02;
	public int ItemPriceUpgrade03;
	public int ItemPriceUpgrade04;
	public Text ItemUpgradePriceTextUI;
	public Text ItemUpgradeTextUI;
	/// <summary>
	/// Next upgrade price as last set by CheackUpgradeState; UpgradeItem and UpgradeItemYes use it
	/// without recomputing it, and stage 5 leaves it unchanged.
	/// </summary>
	public int CurrentUpgradePrice;
	/// <summary>
	/// Rank 1 to 5, read from "ItemUpgradeStage" + ItemType + ItemIndex; 5 shows MaxUpgradeButtons.
	/// </summary>
	public int UpgradeStage;
	public string PerkName;
	/// <summary>
	/// Compared with manager.GameLevel in IsItemUnlocked for ItemType 5 and 9; at or below that
	/// level the item is granted without payment.
	/// </summary>
	public int UnlockLevel;
	/// <summary>
	/// Durations inserted into the rank II to V texts of type 6 perks by ItemUpgradeTextAsign.
	/// </summary>
	public string UpgradeTime01;
	public string UpgradeTime02;
	public string UpgradeTime03;
	public string UpgradeTime04;
	public bool Upgrade01;
	public string ItemUpgradeText01;
	public bool Upgrade02;
	public string ItemUpgradeText02;
	public bool Upgrade03;
	public string ItemUpgradeText03;
	public bool Upgrade04;
	public string ItemUpgradeText04;
	public string ItemUpgradeText05;
    /// <summary>
    /// Builds starting rank texts from the serialized fields; ItemUpgradeTextAsign overwrites all
    /// five for ItemType 5 and 6 whenever CheackUpgradeState runs.
    /// </summary>
    public ShopItem()
    {
    	this.ItemUpgradeText01 = "RANK I While active the " + this.PerkName + " last for 5 seconds." ;
    	this.ItemUpgradeText02 = "RANK I While active the " + this.PerkName + " last for" + this.UpgradeTime01 + " seconds." ;
    	this.ItemUpgradeText03 = "RANK I While active the " + this.PerkName + " last for" + this.UpgradeTime02 + " seconds." ;
    	this.ItemUpgradeText04 = "RANK I While active the " + this.PerkName + " last for" + this.UpgradeTime03 + " seconds." ;
    	this.ItemUpgradeText05 = "RANK I While active the " + this.PerkName + " last for" + this.UpgradeTime04 + " seconds." ;
	}
	
	public Text ItemPriceTextUI;
	
	/// <summary>
	/// Category code mapped to the flags below in Start (1 bikes through 9 trails, no flag for 8);
	/// it is also part of every prefs key.
	/// </summary>
	public int ItemType;
	public bool ItemBikes1;
	public bool ItemHelmets2;
	public bool ItemTop3;
	public bool ItemBottom4;
	public bool ItemTricks5;
	public bool ItemPerks6;
	public bool ItemCoins7;
	public bool ItemTrail9;
	
	public int ItemUnlockScore;
	public Text ItemUnlockScoreTextUI;
	
	//***************************************//
	
	public bool ItemUnlocked;
	public bool ItemBought;
	public bool ItemInUse;
	/// <summary>
	/// Raw stored ownership value; only 1 counts as bought.
	/// </summary>
	public int IsItemBought;
	/// <summary>
	/// Equipped index read from "Item" + ItemType; the item is in use when this equals ItemIndex.
	/// </summary>
	public int ActiveIndex;
	
	//***************************************//
	
	public GameObject LockedButtons;
	public GameObject BuyButtons;
	public GameObject EquipButtons;
	public GameObject InUseButtons;
	public GameObject UpgradeButtons;
	public GameObject MaxUpgradeButtons;
	public GameObject GestureImage;

	
	//** - REFFRENCES
	
	public GameManager manager;
	/// <summary>
	/// Its SetAllItemsState makes every ShopItem under it rerun ItemState after a buy or equip, so
	/// the previously equipped item drops back to its Equip panel.
	/// </summary>
	public ItemsBroadcaster ItemsBroadcaster;
	public bool ShowAlertMoneyBuyTrue ;
	
	//SOUNDS
	
	private AudioSource myAudio;
	public AudioClip ButtonSound;
	public AudioClip NoCashSound;
	public AudioClip BoughtSound;
	public AudioClip UpgradSound;
	public AudioClip EquipSound;
	/// <summary>
	/// Short lock shared by the sound coroutines: set when a clip starts and cleared 0.5 seconds
	/// later.
	/// </summary>
	public bool ButtonSoundPlaying;

	//** TESTING
	
	public bool UnlockedOnStart;
	/// <summary>
	/// When set, BuyItem completes the purchase right after opening the confirmation alert.
	/// </summary>
	public bool Testing;
	
	//Unity Alerts
	
	public string[] EtceteraButtons;
	/// <summary>
	/// True while a buy or upgrade confirmation from this item is open; every enabled ShopItem
	/// hears the same alert event, so the others ignore the click.
	/// </summary>
	public bool ShowAlertItemBuyTrue ;
	
	public GameObject GoldPanel;
	

	
	        // This is a coroutine. Call 'StartCoroutine(PlayButtonSound())' to run it.
        public System.Collections.IEnumerator PlayButtonSound()
        {
    	// If another sound holds the lock, this one stays silent but still waits and then clears
    	// the lock.
    	if (!this.ButtonSoundPlaying)
	    	{
	    	this.ButtonSoundPlaying = true;
	    	if (this.manager.SoundOn)
	   	 		AudioSource.PlayClipAtPoint(this.ButtonSound, Camera.main.transform.position);
	    	}
        
        yield return new WaitForSeconds(0.5f);
    		this.ButtonSoundPlaying = false;
		}       
	
	        // This is a coroutine. Call 'StartCoroutine(PlayNoCashSound())' to run it.
        public System.Collections.IEnumerator PlayNoCashSound()
        {
    	// Plays whether or not the lock is held, then holds it for 0.5 seconds.
    	this.ButtonSoundPlaying = true;
    	if (this.manager.SoundOn)
    	 	AudioSource.PlayClipAtPoint(this.NoCashSound, Camera.main.transform.position);
        
        yield return new WaitForSeconds(0.5f);
    		this.ButtonSoundPlaying = false;
		}       
	
	        // This is a coroutine. Call 'StartCoroutine(PlayUpgradeSound())' to run it.
        public System.Collections.IEnumerator PlayUpgradeSound()
        {
    	// Ends at once when the lock is held, leaving the flag to the coroutine that set it.
    	if (!this.ButtonSoundPlaying)
    	{
	    	this.ButtonSoundPlaying = true;
	    	if (this.manager.SoundOn)
	    	 	AudioSource.PlayClipAtPoint(this.UpgradSound, Camera.main.transform.position, 0.5f);
    		} else yield break;
        
        yield return new WaitForSeconds(0.5f);
    		this.ButtonSoundPlaying = false;
	}       
	
	        // This is a coroutine. Call 'StartCoroutine(PlayBoughtSound())' to run it.
        public System.Collections.IEnumerator PlayBoughtSound()
        {
	        // The 0.2 second delay comes before the clip; this coroutine ignores the lock.
	        yield return new WaitForSeconds(0.2f);
    	this.ButtonSoundPlaying = true;
    	if (this.manager.SoundOn)
    	 	AudioSource.PlayClipAtPoint(this.BoughtSound, Camera.main.transform.position, 0.5f);
    	
        yield return new WaitForSeconds(0.5f);
    	this.ButtonSoundPlaying = false;
		}       
	
	        // This is a coroutine. Call 'StartCoroutine(PlayEquipSound())' to run it.
        public System.Collections.IEnumerator PlayEquipSound()
        {
    	// Follows the same lock rule as PlayUpgradeSound.
    	if (!this.ButtonSoundPlaying)
    	{
	    	this.ButtonSoundPlaying = true;
	    	if (this.manager.SoundOn)
	    	 	AudioSource.PlayClipAtPoint(this.EquipSound, Camera.main.transform.position);
    	} else yield break;
    	
        yield return new WaitForSeconds(0.5f);
    	this.ButtonSoundPlaying = false;
   		}     
	
	public void  Start ()
	{
    	// Searches the scene only when the inspector left the manager empty.
    	if (this.manager == null)
    	{
    	this.manager = (GameManager)FindObjectOfType(typeof(GameManager));
    	}
  	
  		if (this.ItemType == 1)
    	this.ItemBikes1 = true;
		
    	if (this.ItemType == 2)
    	this.ItemHelmets2 = true;
	
    	if (this.ItemType == 3)
    	 	this.ItemTop3 = true;
	
	    if (this.ItemType == 4)
    	this.ItemBottom4 = true;
	
    	// Tricks and perks are always upgradable, whatever the inspector value.
    	if (this.ItemType == 5)
    	{
    	this.ItemTricks5 = true;
    	this.Upgradable = true;
	    }
		
    	if (this.ItemType == 6)
    	{
    	this.ItemPerks6 = true;
    	this.Upgradable = true;
    	}
	
    	if (this.ItemType == 7)
    	this.ItemCoins7 = true;
	
    	if (this.ItemType == 9)
    	 	this.ItemTrail9 = true;
		}
	
	public void  Awake ()
	{
		// Writes first-run defaults once per ItemType: the first item of a type to wake while
		// "NewGameItems" + type is missing stores -1 there, so later items of that type skip this
		// block.
		if (!CryptoPlayerPrefs.HasKey("NewGameItems" + this.ItemType)){	
		
		print ("ResetGameTest " + "ItemType : " + this.ItemType + " : index " + this.ItemIndex);
			CryptoPlayerPrefs.SetInt("NewGameItems" + this.ItemType, -1);
			// Defaults are not owned and upgrade stage 1; for type 6, index 2 the keys are
			// "Item62" and "ItemUpgradeStage62".
			CryptoPlayerPrefs.SetInt("Item" + this.ItemType + this.ItemIndex, 0);
			CryptoPlayerPrefs.SetInt("ItemUpgradeStage" + this.ItemType + this.ItemIndex, 1);
			
			if (this.ItemType == 5 && this.UnlockedOnStart)
			{
			CryptoPlayerPrefs.SetInt("Item" + this.ItemType + this.ItemIndex, 1);
			CryptoPlayerPrefs.SetInt("ItemUpgradeStage5" + this.ItemIndex, 1); 
			}
			
			if (this.ItemType == 6)
			CryptoPlayerPrefs.SetInt("ItemUpgradeStage6" + this.ItemIndex, 1);
			
			// The first trail starts owned and equipped: "Item90" becomes 1 and the equipped trail
			// index "Item9" becomes 0.
			if (this.ItemType == 9 && this.ItemIndex == 0)
			{ 
				CryptoPlayerPrefs.SetInt("Item9" + this.ItemIndex, 1);
				CryptoPlayerPrefs.SetInt("Item9", 0);
			}
				
			if (this.ItemType == 9 && this.ItemIndex == 1)
			{ 
				CryptoPlayerPrefs.SetInt("Item9" + this.ItemIndex, 0);
				CryptoPlayerPrefs.SetInt("Item" + this.ItemType + this.ItemIndex, 0);
			}
				
			if (this.ItemType == 9 && this.ItemIndex == 2)
			{ 
				CryptoPlayerPrefs.SetInt("Item9" + this.ItemIndex, 0);
				CryptoPlayerPrefs.SetInt("Item" + this.ItemType + this.ItemIndex, 0);
			}
		}
				
    	this.myAudio = (AudioSource)this.GetComponent(typeof(AudioSource));
		// OnEnable comes before Start and reads the type flags, the Upgradable override and the manager.
		this.Start();
		}
	
	public virtual void  Locked ()
	{
    	this.LockedButtons.SetActive(true);
    	this.BuyButtons.SetActive(false);
    	this.EquipButtons.SetActive(false);
    	this.InUseButtons.SetActive(false);
		
	    // The upgrade panels and the gesture image are switched only for upgradable items.
	    if (this.Upgradable)
	    {
    	this.UpgradeButtons.SetActive(false);
    	this.MaxUpgradeButtons.SetActive(false);	 
    	if (this.ItemType == 5)
	    	this.GestureImage.SetActive(false);
    	}
		}
	
	public virtual void  Unlocked ()
	{
    	// Ordinary items show the Buy panel; upgradable items go straight to the Upgrade panel
    	// with the gesture image hidden.
    	if (!this.Upgradable)
    	{
    	this.LockedButtons.SetActive(false);
    	this.BuyButtons.SetActive(true);
    	this.EquipButtons.SetActive(false);
    	this.InUseButtons.SetActive(false);
    	} else
	    if (this.Upgradable)
   		{
    	this.BuyButtons.SetActive(false);
    	this.UpgradeButtons.SetActive(true);
    	this.MaxUpgradeButtons.SetActive(false);
    	if(this.ItemType == 5)
    	this.GestureImage.SetActive(false);
    	}
		}
	
	public virtual void  Bought ()
	{
    	if (!this.Upgradable)
    	{
    	this.LockedButtons.SetActive(false);
    	this.BuyButtons.SetActive(false);
    	this.EquipButtons.SetActive(true);
    	this.InUseButtons.SetActive(false);
    	}
	
    	// After purchase, upgradable items stay on the Upgrade panel and tricks also show the
    	// gesture image.
    	if (this.Upgradable)
    	{
    	print("bought");
		this.UpgradeButtons.SetActive(true);
    	this.MaxUpgradeButtons.SetActive(false);
    	if (this.ItemType == 5)
    	this.GestureImage.SetActive(true);
    	}
		}
	
	public virtual void  Equiped ()
	{
    	this.LockedButtons.SetActive(false);
    	this.BuyButtons.SetActive(false);
    	this.EquipButtons.SetActive(false);
    	this.InUseButtons.SetActive(true);
		
    	if (this.Upgradable)
    	{
    	this.UpgradeButtons.SetActive(false);
    	this.MaxUpgradeButtons.SetActive(false);
    	if (this.ItemType == 5)
    	this.GestureImage.SetActive(false);
    	}
	}
	
	public virtual void  Upgrade ()
	{
    	this.LockedButtons.SetActive(false);
    	this.BuyButtons.SetActive(false);
    	this.EquipButtons.SetActive(false);
    	this.InUseButtons.SetActive(false);
		
    	if (this.Upgradable)
    	{
		this.UpgradeButtons.SetActive(true);
    	this.MaxUpgradeButtons.SetActive(false);
    	if (this.ItemType == 5)
    	this.GestureImage.SetActive(true);
    	}
	}
	
	public virtual void  MaxUpgrade ()
	{
    	// Matches Upgrade but uses the max-upgrade panel; CheackUpgradeState calls Upgrade first
    	// and then this at stage 5.
    	this.LockedButtons.SetActive(false);
    	this.BuyButtons.SetActive(false);
    	this.EquipButtons.SetActive(false);
    	this.InUseButtons.SetActive(false);
		
    	if (this.Upgradable)
    	{
    	this.UpgradeButtons.SetActive(false);
    	this.MaxUpgradeButtons.SetActive(true);
    	if (this.ItemType == 5)
    	this.GestureImage.SetActive(true);
    	}
	}
	      
	public virtual void  OnEnable ()
	{
		// Coin packs have no ownership state, so they skip ItemState.
		if (!this.ItemCoins7)
		this.ItemState();
		
		// Subscribed here and removed in OnDisable, so only enabled items react to alert clicks.
		EtceteraAndroidManager.alertButtonClickedEvent += this.OnAlertBuyButtonClicked;
		
		// Drops any confirmation left pending from before the item was disabled.
		this.ShowAlertItemBuyTrue = false;
		}
    	

	public virtual void  OnDisable ()
	{	
		EtceteraAndroidManager.alertButtonClickedEvent -= this.OnAlertBuyButtonClicked;
		this.ShowAlertItemBuyTrue = false;
	}
	    
	public virtual void  ItemState ()
	{
		// Only non-upgradable items show ItemPrice; upgradable items show the stage price set in
		// CheackUpgradeState.
		if (!this.Upgradable)
		this.ItemPriceTextUI.text = "" + this.ItemPrice;
		this.IsItemUnlocked();
	
		// An owned non-upgradable item may be the equipped one, which IsItemActive decides;
		// unlocked upgradable items go to their stage display instead.
		if (!this.Upgradable && this.ItemUnlocked && this.ItemBought)
		this.IsItemActive();
	
		if (this.Upgradable && this.ItemUnlocked)
		this.CheackUpgradeState();
	}
	
	
	public virtual void IsItemUnlocked ()
	{   
		// Every type except tricks counts as unlocked; ownership means "Item" + ItemType +
		// ItemIndex holds 1, which selects the Buy or Equip panel.
		if (this.ItemType != 5){
			this.ItemUnlocked = true;
				this.IsItemBought = CryptoPlayerPrefs.GetInt("Item" + this.ItemType + this.ItemIndex);
			
			if (this.IsItemBought == 1)
				this.ItemBought = true;
			if (!this.ItemBought)
				this.Unlocked();
			else if (this.ItemBought)
				this.Bought();
		}
		
		// Tricks unlock by level and are then saved as owned. With UnlockLevel 4, GameLevel 4
		// unlocks the trick, while GameLevel 3 shows the Locked panel.
		if (this.ItemType == 5)
			if (this.UnlockLevel <= this.manager.GameLevel){
			this.Unlocked();
			this.ItemBought = true;
			this.ItemUnlocked = true;
			CryptoPlayerPrefs.SetInt("Item" + this.ItemType + this.ItemIndex, 1);
			}
			else if (this.UnlockLevel > this.manager.GameLevel)
			{
			this.Locked();
			this.ItemBought = false;
			this.ItemUnlocked = false;
			}
			

		// A trail not yet owned is granted free once its UnlockLevel is reached; below that level
		// it keeps the Buy panel.
		if (this.ItemType == 9 && !this.ItemBought)
			if (this.UnlockLevel <= this.manager.GameLevel)
			{
			this.Bought();
				this.ItemBought = true; 
				this.ItemUnlocked = true; 
				CryptoPlayerPrefs.SetInt("Item" + this.ItemType + this.ItemIndex, 1);
			}else 
				
				if (this.UnlockLevel > this.manager.GameLevel)
			{
			this.Unlocked();
				this.ItemBought = false;
			}
	}
	       
	public virtual void  IsItemActive ()
	{
    	this.ItemInUse = false;
    
    // For types 1 to 4 and 9, "Item" + ItemType stores the equipped ItemIndex. A match switches to
    // the In Use panel; otherwise the panel chosen by IsItemUnlocked stays, and ItemInUse stays
    // false.
    if (this.ItemType == 1)
    {
		this.ActiveIndex = CryptoPlayerPrefs.GetInt("Item1");
		if (this.ItemIndex == this.ActiveIndex)
		{
		this.ItemInUse = true;
		this.Equiped();
		}
    }
    
    if (this.ItemType == 2)
    {
		this.ActiveIndex = CryptoPlayerPrefs.GetInt("Item2");
		if (this.ItemIndex == this.ActiveIndex )
		{
		this.ItemInUse = true;
		this.Equiped();
		}
    }
    
    if (this.ItemType == 3)
    {
		this.ActiveIndex = CryptoPlayerPrefs.GetInt("Item3");
		if (this.ItemIndex == this.ActiveIndex )
		{
		this.ItemInUse = true;
		this.Equiped();
		}
    }
    
    if (this.ItemType == 4)
    {
		this.ActiveIndex = CryptoPlayerPrefs.GetInt("Item4");
		if (this.ItemIndex == this.ActiveIndex)
		{
		this.ItemInUse = true;
		this.Equiped();
		}
    }
    
    if (this.ItemType == 9)
    {
		this.ActiveIndex = CryptoPlayerPrefs.GetInt("Item9");
		if (this.ItemIndex == this.ActiveIndex)
		{
		this.ItemInUse = true;
		this.Equiped();
		}
    }

    // Reached for upgradable items only through BuyItemYes, since ItemState calls this method only
    // when Upgradable is false.
    if (this.Upgradable)
   	this.CheackUpgradeState();

	}
	       
	public virtual void  ItemUpgradeTextAsign ()
	{
    	if (this.ItemType == 5)
    	{
	    	this.ItemUpgradeText01 = "RANK I : SPEED 80%" ;
    		this.ItemUpgradeText02 = "RANK II : SPEED 100%" ;
    		this.ItemUpgradeText03 = "RANK III : SPEED 120%" ;
    		this.ItemUpgradeText04 = "RANK IIII : SPEED 140%" ;
    		this.ItemUpgradeText05 = "RANK V : SPEED 160%" ;
    	}
    	
	    // Perk texts are built from PerkName and the UpgradeTime strings; index 3 starts at 3
	    // seconds instead of 5, and indexes 5 and 6 replace all five texts with multiplier and
	    // spawn-rate ranks.
	    if (this.ItemType == 6)
    	{
    	this.ItemUpgradeText01 = "RANK I \n While active the " + this.PerkName + "\n last for 5 seconds." ;
    	if (this.ItemIndex == 3)
    	this.ItemUpgradeText01 = "RANK I \n While active the " + this.PerkName + "\n last for 3 seconds." ;
    	this.ItemUpgradeText02 = "RANK II \n While active the " + this.PerkName + "\n last for " + this.UpgradeTime01 + " seconds.";
    	this.ItemUpgradeText03 = "RANK III \n While active the " + this.PerkName + "\n last for " + this.UpgradeTime02 + " seconds." ;
    	this.ItemUpgradeText04 = "RANK IIII \n While active the " + this.PerkName + "\n last for " + this.UpgradeTime03 + " seconds." ;
    	this.ItemUpgradeText05 = "RANK V \n While active the " + this.PerkName + "\n last for " + this.UpgradeTime04 + " seconds." ;
			
			if (this.ItemIndex == 5)
			{
			 	this.ItemUpgradeText01 = "RANK I \n Increase Multiplier by 1" ;
    			this.ItemUpgradeText02 = "RANK II \n Increase Multiplier by 2" ;
    			this.ItemUpgradeText03 = "RANK III \n Increase Multiplier by 3" ;
    			this.ItemUpgradeText04 = "RANK IIII \n Increase Multiplier by 4" ;
    			this.ItemUpgradeText05 = "RANK V \n Increase Multiplier by 5" ;
			}
				
			if (this.ItemIndex == 6)
			{
			 	this.ItemUpgradeText01 = "RANK I \n Spawn 10% more frequently" ;
    			this.ItemUpgradeText02 = "RANK II \n Spawn 15% more frequently" ;
    			this.ItemUpgradeText03 = "RANK III \n Spawn 20% more frequently" ;
    			this.ItemUpgradeText04 = "RANK IIII \n Spawn 30% more frequently" ;
    			this.ItemUpgradeText05 = "RANK V \n Spawn 50% more frequently" ;
			}
		}
	}
	

	public virtual void  CheackUpgradeState ()
	{
    	// For type 5 with index 2 this reads "ItemUpgradeStage52".
    	this.UpgradeStage = CryptoPlayerPrefs.GetInt("ItemUpgradeStage" + this.ItemType + this.ItemIndex);
		
		// Rebuilds the rank texts before they are copied to the UI.
		if (this.ItemType == 6 || this.ItemType == 5)  
    	this.ItemUpgradeTextAsign();
		
		// A stored 0 counts as stage 1.
		if (this.UpgradeStage == 0)
		this.UpgradeStage = 1;

		// Stages 1 to 4 copy the matching price and text; for example, stage 2 uses
		// ItemPriceUpgrade02 and ItemUpgradeText02.
		if (this.UpgradeStage == 1)
		{
		this.CurrentUpgradePrice = this.ItemPriceUpgrade01;
    	this.ItemUpgradePriceTextUI.text = "" + this.ItemPriceUpgrade01;
    	this.ItemUpgradeTextUI.text = this.ItemUpgradeText01;

		}
		if (this.UpgradeStage == 2)
		{
		this.CurrentUpgradePrice = this.ItemPriceUpgrade02;
    	this.ItemUpgradePriceTextUI.text = "" + this.ItemPriceUpgrade02;
    	this.ItemUpgradeTextUI.text = this.ItemUpgradeText02 ;

		}
		if (this.UpgradeStage == 3)
		{
		this.CurrentUpgradePrice = this.ItemPriceUpgrade03;
    	this.ItemUpgradePriceTextUI.text = "" + this.ItemPriceUpgrade03;
    	this.ItemUpgradeTextUI.text = this.ItemUpgradeText03;

		}
		if (this.UpgradeStage == 4)
		{
		this.CurrentUpgradePrice = this.ItemPriceUpgrade04 ;
    	this.ItemUpgradePriceTextUI.text = "" + this.ItemPriceUpgrade04;
    	this.ItemUpgradeTextUI.text = this.ItemUpgradeText04;

		}
		
    	// Shows the upgrade panel first; at stage 5, MaxUpgrade then swaps it for the max panel.
    	this.Upgrade();
    	
		if (this.UpgradeStage == 5)
		{
    	this.ItemUpgradeTextUI.text = this.ItemUpgradeText05;
    	this.MaxUpgrade();
		}
	}
	
	public virtual void  UpgradeItem ()
	{
		// Only owned items can upgrade, and stage 5 ends the flow without an alert.
		if (this.ItemUnlocked && this.ItemBought)
		{
		this.UpgradeStage = CryptoPlayerPrefs.GetInt("ItemUpgradeStage" + this.ItemType + this.ItemIndex);
		if (this.UpgradeStage == 0)
		   	this.UpgradeStage = 1;
		
		// Enough coins for CurrentUpgradePrice opens the confirmation; too few plays the no-cash
		// sound and shows the buy-gold alert when its flag is clear.
		if (this.UpgradeStage < 5)	
			if (this.manager.Coins >= this.CurrentUpgradePrice)
			this.ShowAlertItemBuy();
			else
			if (this.manager.Coins < this.CurrentUpgradePrice)
				if (!this.ShowAlertMoneyBuyTrue)
			{
			this.StartCoroutine(this.PlayNoCashSound());
			this.ShowAlertMoneyBuy();
			}
		}
	}
	
	public virtual void  UpgradeItemYes ()
	{
		// Runs after confirmation without checking coins again. Example: 1200 coins at stage 2
		// costing 500 leaves 700 coins and stores stage 3.
		this.manager.Coins = this.manager.Coins - this.CurrentUpgradePrice;
    	CryptoPlayerPrefs.SetInt("Coins", this.manager.Coins);
    	this.manager.MoneyMenuUpdate();
    	// Adds 1 to the UpgradeStage read in UpgradeItem; CheackUpgradeState then reads the new
    	// stage back to refresh price, text and panels.
    	CryptoPlayerPrefs.SetInt("ItemUpgradeStage" + this.ItemType + this.ItemIndex, (this.UpgradeStage+1));
        this.CheackUpgradeState();
        this.StartCoroutine(this.PlayUpgradeSound());
	}
	
	public virtual void  BuyItemYes ()
	{
    	// Runs after confirmation; BuyItem already checked the coin balance.
    	this.manager.Coins = this.manager.Coins - this.ItemPrice;
    	CryptoPlayerPrefs.SetInt("Coins", this.manager.Coins);
    	this.manager.MoneyMenuUpdate();
    	CryptoPlayerPrefs.SetInt("Item" + this.ItemType + this.ItemIndex, 1);
    	this.ItemBought = true;
    	
    	// Buying also equips: the type's equipped index becomes this ItemIndex.
    	CryptoPlayerPrefs.SetInt("Item" + this.ItemType, this.ItemIndex);
    	
    	// Trails skip the rider refresh and switch levels further down instead.
    	if (this.ItemType != 9)
    	{
    	this.manager.RiderEquipItems();
    	this.manager.BoughtNewGear = true;
    	}
    	this.ItemInUse = true;
    	// IsItemActive now finds the stored index matching and shows the In Use panel.
    	this.IsItemActive();
    
	    this.StartCoroutine(this.PlayBoughtSound());
    	
    	// Upgradable purchases start at stage 1.
    	if (this.Upgradable)
    	CryptoPlayerPrefs.SetInt("ItemUpgradeStage" + this.ItemType + this.ItemIndex, 1);
    	
    	if (this.ItemType == 9)
    	{
    		if (this.ItemIndex == 1)
    		this.manager.DesertLevelToggle();
    		
    		if (this.ItemIndex == 2)
    		this.manager.FavelaLevelToggle();
    	}
	   	// Refreshes all items so the previously equipped one returns to its Equip panel.
	   	this.ItemsBroadcaster.SetAllItemsState();
	}
	
	public virtual void  BuyItem ()
	{
		// Only unlocked, unowned items can be bought; with too few coins the no-cash sound always
		// plays.
		if (this.ItemUnlocked && !this.ItemBought)
			if (this.manager.Coins >= this.ItemPrice)
		{
			this.ShowAlertItemBuy();
			if (this.Testing )
			this.BuyItemYes();

		} else  
			if (this.manager.Coins < this.ItemPrice)
		{
			this.StartCoroutine(this.PlayNoCashSound());
			if (!this.ShowAlertMoneyBuyTrue)
    		this.ShowAlertMoneyBuy();
		}
	}
	
	public virtual void  EquipTrail ()
	{
   		// Only an owned trail that is not in use can be equipped: the index is stored, the level
   		// for trail 0, 1 or 2 is toggled, and all items are refreshed so the old trail leaves In
   		// Use.
   		if (this.ItemBought && !this.ItemInUse)
    	{
    	this.StartCoroutine(this.PlayEquipSound());
    	CryptoPlayerPrefs.SetInt("Item" + this.ItemType, this.ItemIndex);
		
    	if (this.ItemIndex == 0)
    	this.manager.ForestLevelToggle();
    	
    	if (this.ItemIndex == 1)
    	this.manager.DesertLevelToggle();
    	
    	if (this.ItemIndex == 2)
    	this.manager.FavelaLevelToggle();
    	
    	this.ItemInUse = true;
    	this.Equiped();
    	this.ItemsBroadcaster.SetAllItemsState();
    	}
	}
	
	public virtual void  EquipItem ()
	{
		// Like EquipTrail without level toggles; RiderEquipItems runs after the new index is
		// stored.
		if (this.ItemBought && !this.ItemInUse)
		{
		this.StartCoroutine(this.PlayEquipSound());
		CryptoPlayerPrefs.SetInt("Item" + this.ItemType, this.ItemIndex);
   		this.manager.RiderEquipItems();
   		this.ItemInUse = true;
    	this.Equiped();
    	this.ItemsBroadcaster.SetAllItemsState();
    	}
	}
	
	public virtual void  BuyCoinsYes ()
	{
    	print ("InBuy : " + this.InBuy);
		// InBuy blocks re-entry while the balances change.
		if (!this.InBuy)
		{
		this.InBuy = true;
    	// Both balances are reloaded from prefs first, so the arithmetic starts from the stored
    	// values. Example: Money 10, ItemPrice 3 and CoinsValue 500 give Money 7 and 500 more
    	// coins.
    	this.manager.Money = CryptoPlayerPrefs.GetInt("Money");
    	this.manager.Coins = CryptoPlayerPrefs.GetInt("Coins");
    	this.manager.Money = this.manager.Money - this.ItemPrice;
    	this.manager.Coins = this.manager.Coins + this.CoinsValue;
   		CryptoPlayerPrefs.SetInt("Coins", this.manager.Coins);
   		CryptoPlayerPrefs.SetInt("Money", this.manager.Money);
		this.manager.MoneyMenuUpdate();
		this.StartCoroutine(this.PlayBoughtSound());
		this.InBuy = false;
		}
   	}
	   
	
	public virtual void  BuyCoins ()
	{
		// Coin packs are paid with Money, not Coins.
		if (this.manager.Money >= this.ItemPrice)
			this.ShowAlertItemBuy();
		else if (this.manager.Money < this.ItemPrice)
		{
	   		this.StartCoroutine(this.PlayNoCashSound());
	   		if (!this.ShowAlertMoneyBuyTrue)
    		this.ShowAlertMoneyBuy();
    	}
   	}
	
	///Buy Item No Cash To Buy
	public virtual void  ShowAlertMoneyBuy ()
	{
    this.ShowAlertMoneyBuyTrue = false;
	
   	this.EtceteraButtons = new String[]{"Yes Please!", "No Thanks"};

    // The ad-removal note appears only when manager.NoAds is false.
    if (!this.manager.NoAds)
   	EtceteraAndroid.showAlert("Not Enough Coins!", "Would you like to buy extra Gold?(also disables ads)", "Yes Please!", "No Thanks");
	
	if (this.manager.NoAds)
   	EtceteraAndroid.showAlert("Not Enough Coins!", "Would you like to buy extra Gold?", "Yes Please!", "No Thanks");
 
   	}
   	
	public virtual void  ShowAlertItemBuy ()
	{
    // Marks this item as the owner of the open confirmation, which OnAlertBuyButtonClicked checks.
    this.ShowAlertItemBuyTrue = true;
	
   	this.EtceteraButtons = new String[]{"Yes", "No"};
    // Title and cost follow the item kind: plain items cost Coins, upgrades quote
    // CurrentUpgradePrice, and coin packs cost Gold Bars.
    if (!this.Upgradable && !this.Coins)
   	EtceteraAndroid.showAlert("Buy " + this.ItemName + "?", "Cost " + this.ItemPrice + " Coins", "Yes", "No");
	
	if (this.Upgradable)
   	EtceteraAndroid.showAlert("Upgrade " + this.ItemName + "?", "Cost " + this.CurrentUpgradePrice + " Coins", "Yes", "No");
	
	if (this.Coins)
   	EtceteraAndroid.showAlert("Buy " + this.ItemName + "?", "Cost " + this.ItemPrice + " Gold Bars", "Yes", "No");
   	}
   	
   		
	public virtual void  OnAlertBuyButtonClicked (string buttonText)
	{
		// Ignored unless this item opened the confirmation; either button clears the flag.
		if (this.ShowAlertItemBuyTrue)
		{
			if (buttonText == "No")
        	{
            Debug.Log ("alert NO buy button clicked: Go Back " + buttonText);
	    	this.ShowAlertItemBuyTrue = false;
        	}
        
			if (buttonText == "Yes")
			{
			Debug.Log ("alert Yes Buy button clicked: Buy Item " + buttonText);
		 	this.ShowAlertItemBuyTrue = false;
		 	// Dispatches in the same order as the alert choice: plain buy, then upgrade, then coin
		 	// pack.
		 	if (!this.Upgradable && !this.Coins)
		 	this.BuyItemYes();
		 	else if(this.Upgradable)
		 	this.UpgradeItemYes();
		 	else if(this.Coins)
		 	this.BuyCoinsYes();
   		 	}
		}
	} 
	

}
