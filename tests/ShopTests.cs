// Scene 1: the shop (buy, equip, upgrade, coin packs, gear stats, rider dressing), gold packs
// (unpaid here), rewarded videos and the unlock offer, recording, rating, the web page, more games and interstitials.
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	static readonly string[] Plain = { "Locked", "Buy", "Equip", "InUse" }, Ranked = { "Locked", "Upgrade", "MaxUpgrade" };

	static GameManager Gm => Find<GameManager>();

	static IAP Iap => Find<IAP>();

	/// <summary>The button groups of a shop entry that are showing, e.g. "Buy" or "InUse".</summary>
	static string Look(string item, string[] groups) =>
		string.Join(" ", groups.Where(g => Obj(item).transform.Find(g + "Buttons").gameObject.activeSelf));


	/// <summary>Scene 1 after the start screen, in the shop menu.</summary>
	static void Menu()
	{
		Load(1);
		Wait(3.5f);
	}

	static void GiveCoins(int coins)
	{
		CryptoPlayerPrefs.SetInt("Coins", coins);
		Gm.MoneyMenuUpdate();
	}

	/// <summary>Taps an entry's button and answers the alert that asks; false when no alert came.</summary>
	static bool Tap(string item, string method, string answer = "Yes")
	{
		Command("call " + item + " ShopItem." + method);
		if (EtceteraAndroid.AlertButtons == null) return false;
		Command("alert " + answer);
		return true;
	}

	static bool Shown(GameObject[] set, int index) => set.Select((g, i) => g.activeSelf == (i == index)).All(b => b);

	[Fact]
	public void BuyingABikeSpendsCoinsEquipsItAndDressesTheRiderAcrossARestart()
	{
		Menu();
		GiveCoins(1000);
		Obj("Items01").SetActive(true);
		Assert.Equal("Buy", Look("Bike1", Plain));
		Assert.Equal("800", Text("Bike1 price"));

		Assert.True(Tap("Bike1", "BuyItem"));
		Assert.Contains("[alert] Buy Bike 2?: Cost 800 Coins [Yes] [No]", Log);
		Wait(1);
		Assert.Equal(200, Gm.Coins);
		Assert.Equal(200, CryptoPlayerPrefs.GetInt("Coins"));
		Assert.Equal("200", Text("CoinsText"));
		Assert.Equal(1, CryptoPlayerPrefs.GetInt("Item11"));
		Assert.Equal(1, CryptoPlayerPrefs.GetInt("Item1"));
		Assert.Equal("InUse", Look("Bike1", Plain));
		Assert.True(Gm.BoughtNewGear);
		Assert.True(Shown(Gm.ItemsBikes, 1) && Shown(Gm.ItemsBikesPlayer, 1));
		Assert.Equal(11f, Gm.PManager.BikeSpeed);
		Assert.Contains("BoughtSound", AudioSource.Played);
		NoErrors();

		// The save outlives a restart: the bike is still owned and in use, and the rider wears it from the start.
		Load(1);
		Wait(3.5f);
		Obj("Items01").SetActive(true);
		Assert.Equal("InUse", Look("Bike1", Plain));
		Assert.Equal("Buy", Look("Bike2", Plain));
		Assert.True(Shown(Gm.ItemsBikesPlayer, 1));
		Assert.Equal(200, Gm.Coins);
	}

	[Fact]
	public void EquipSwitchesTheGearInUseAndNoOrTooFewCoinsBuyNothing()
	{
		Menu();
		GiveCoins(5000);
		Obj("Items02").SetActive(true);
		Obj("Items03").SetActive(true);

		// "No" leaves the coins and the entry alone.
		Assert.True(Tap("Helmet1", "BuyItem", "No"));
		Assert.Equal(5000, Gm.Coins);
		Assert.Equal("Buy", Look("Helmet1", Plain));

		Assert.True(Tap("Helmet1", "BuyItem"));
		Assert.True(Tap("Helmet2", "BuyItem"));
		Assert.Equal(3300, Gm.Coins);
		Assert.Equal("Equip", Look("Helmet1", Plain));
		Assert.Equal("InUse", Look("Helmet2", Plain));
		Assert.True(Shown(Gm.ItemsHelments, 2) && Shown(Gm.ItemsHelmentsPlayer, 2));

		// Equip: only an owned entry that is not in use; the other owned one drops back to its bought look.
		Assert.False(Tap("Helmet3", "EquipItem"));
		Assert.Equal(2, CryptoPlayerPrefs.GetInt("Item2"));
		Assert.False(Tap("Helmet1", "EquipItem"));
		Assert.Equal(1, CryptoPlayerPrefs.GetInt("Item2"));
		Assert.Equal("InUse", Look("Helmet1", Plain));
		Assert.Equal("Equip", Look("Helmet2", Plain));
		Assert.True(Shown(Gm.ItemsHelments, 1) && Shown(Gm.ItemsHelmentsPlayer, 1));
		Assert.Equal(3300, Gm.Coins);

		// Tops and bottoms dress the rider's two material slots, in the menu and on the road.
		Assert.True(Tap("Top1", "BuyItem"));
		Assert.True(Tap("Bottom2", "BuyItem"));
		foreach (var rider in new[] { Gm.RiderMenu, Gm.RiderPlayer })
		{
			var mats = rider.GetComponent<Renderer>().materials;
			Assert.Equal("Top1", mats[0].mainTexture.name);
			Assert.Equal("Bottom2", mats[1].mainTexture.name);
		}
		Assert.Equal(1900, Gm.Coins);

		// Too few coins: the no-cash sound and the gold offer; "Yes Please!" opens the gold panel.
		AudioSource.Played.Clear();
		Assert.True(Tap("Helmet5", "BuyItem", "Yes Please!"));
		Assert.Contains("[alert] Not Enough Coins!", Log);
		Assert.Contains("NoCashSound", AudioSource.Played);
		Assert.NotEqual(1, CryptoPlayerPrefs.GetInt("Item25"));
		Assert.True(Gm.GoldMainPanel.activeSelf);
		Assert.False(Obj("Items02").activeSelf);
		NoErrors();
	}

	[Fact]
	public void TrickUpgradesClimbToStageFiveThenStopAndLockedTricksWait()
	{
		Menu();
		GiveCoins(5000);
		Obj("Items04").SetActive(true);
		Assert.Equal("Upgrade", Look("Trick1", Ranked));
		Assert.Equal("Locked", Look("Trick3", Ranked));
		Assert.Equal("200", Text("Trick1 upgrade price"));
		Assert.Equal("RANK I : SPEED 80%", Text("Trick1 rank"));
		Assert.False(Tap("Trick3", "UpgradeItem"));

		int[] prices = { 200, 500, 1000, 2000 };
		string[] next = { "500", "1000", "2000" };
		for (int stage = 1; stage < 5; stage++)
		{
			Assert.True(Tap("Trick1", "UpgradeItem"));
			Assert.Contains("[alert] Upgrade Trick 1?: Cost " + prices[stage - 1] + " Coins", Log);
			Assert.Equal(stage + 1, CryptoPlayerPrefs.GetInt("ItemUpgradeStage51"));
			if (stage < 4) Assert.Equal(next[stage - 1], Text("Trick1 upgrade price"));
		}
		Assert.Equal(5000 - 3700, Gm.Coins);
		Assert.Equal(1300, CryptoPlayerPrefs.GetInt("Coins"));
		Assert.Equal("RANK V : SPEED 160%", Text("Trick1 rank"));
		Assert.Equal("MaxUpgrade", Look("Trick1", Ranked));
		Assert.False(Tap("Trick1", "UpgradeItem"));
		Assert.Equal(5, CryptoPlayerPrefs.GetInt("ItemUpgradeStage51"));

		// Too few coins for an upgrade: the gold offer instead; "No Thanks" leaves everything as it was.
		GiveCoins(100);
		Assert.True(Tap("Trick2", "UpgradeItem", "No Thanks"));
		Assert.Contains("[alert] Not Enough Coins!", Log);
		Assert.Equal(1, CryptoPlayerPrefs.GetInt("ItemUpgradeStage52"));
		Assert.Equal(100, Gm.Coins);

		// A level-up unlocks the next tricks when the shop shows them again.
		CryptoPlayerPrefs.SetInt("GameLevel", 2);
		Gm.GameLevel = 2;
		Obj("Items04").SetActive(false);
		Obj("Items04").SetActive(true);
		Assert.Equal("Upgrade", Look("Trick3", Ranked));
		Assert.Equal(1, CryptoPlayerPrefs.GetInt("Item53"));
		Assert.Equal("Locked", Look("Trick5", Ranked));
		// Perk ranks tell the perk's time; invisibility starts shorter.
		Assert.Contains("last for 5 seconds", Text("PerkMagnet rank"));
		Assert.Contains("last for 3 seconds", Text("PerkInvisibility rank"));
		NoErrors();
	}

	[Fact]
	public void CoinPacksTradeGoldBarsForCoinsAndTrailsChangeTheLevel()
	{
		Menu();
		Command("call Shop MenuToggle.CoinsActivate");
		Assert.True(Gm.GoldMainPanel.activeSelf);
		Assert.True(Tap("CoinPack1", "BuyCoins"));
		Assert.Contains("[alert] Buy 500 Coins?: Cost 5 Gold Bars [Yes] [No]", Log);
		Assert.Equal(20, Gm.Money);
		Assert.Equal(500, Gm.Coins);
		Assert.Equal(20, CryptoPlayerPrefs.GetInt("Money"));
		Assert.Equal(500, CryptoPlayerPrefs.GetInt("Coins"));
		Assert.Equal("20", Text("MoneyText"));
		Assert.Equal("500", Text("CoinsText"));
		Assert.True(Tap("CoinPack3", "BuyCoins", "No Thanks"));
		Assert.Contains("[alert] Not Enough Coins!", Log);
		Assert.Equal(20, Gm.Money);

		// A trail bought for coins is the level at once; the forest trail drops back to its bought look.
		GiveCoins(3500);
		Obj("Items04").SetActive(true);
		Assert.Equal("InUse", Look("TrailForest", Plain));
		Assert.Equal("Buy", Look("TrailDesert", Plain));
		Assert.True(Tap("TrailDesert", "BuyItem"));
		Assert.Equal(500, Gm.Coins);
		Assert.Equal(1, CryptoPlayerPrefs.GetInt("Item9"));
		Assert.Equal("InUse", Look("TrailDesert", Plain));
		Assert.Equal("Equip", Look("TrailForest", Plain));
		Assert.True(Gm.DesertLevel && Gm.DesertLevelBackGround.activeSelf && !Gm.ForestLevelBackGround.activeSelf);
		Assert.Same(Gm.SkyBoxDesert, RenderSettings.skybox);
		Assert.False(Tap("TrailForest", "EquipTrail"));
		Assert.True(Gm.ForestLevel && Gm.ForestLevelBackGround.activeSelf);
		Assert.Equal(0, CryptoPlayerPrefs.GetInt("Item9"));
		NoErrors();
	}

	[Fact]
	public void GearStatsSumTheWornGearForEachRunWithoutPilingUp()
	{
		// Bike, helmet, top, bottom -> multiplier, extra lives, magnet s, shield s, revive discount, invisibility s,
		// coin doubler s, shield hits.
		int[][] cases = { new[] { 4, 5, 4, 3, 3, 3, 10, 10, 3, 10, 10, 3 }, new[] { 2, 3, 1, 2, 1, 1, 4, 4, 1, 4, 2, 0 } };
		foreach (var c in cases)
		{
			Menu();
			for (int t = 0; t < 4; t++) CryptoPlayerPrefs.SetInt("Item" + (t + 1), c[t]);
			Gm.RiderEquipItems();
			Command("call GameManager GameManager.StartGame");
			Wait(0.1f);
			Gm.GearStats();
			var gm = Gm;
			Assert.Equal(c.Skip(4), new[] { gm.GearMultiplier, gm.GearExtraLife, gm.GearPerkMagnetTime, gm.GearPerkShieldTime,
				gm.ReduceSaveMe, gm.GearPerkInvesibiltyTime, gm.GearCoinDoublerTime, gm.GearPerkShieldAmount });
		}
		Wait(6.5f);
		Assert.Equal("EXTRALIFE 1", Text("ExtraLifeText"));
	}

	[Fact]
	public void GoldPacksStayUnpaidAndOnlyAConfirmedPurchaseCredits()
	{
		Menu();
		for (int i = 1; i <= 6; i++)
		{
			Command("call IAP IAP.BuyGold0" + i);
			Assert.Contains("[billing] purchase " + Iap.productIdentifiers[i - 1] + ": not paid", Log);
			Assert.False(Iap.InBuy);
		}
		Wait(1);
		Assert.Equal(25, Gm.Money);
		Assert.Equal(25, CryptoPlayerPrefs.GetInt("Money"));
		Assert.False(Gm.NoAds);

		// The store's confirmation (test only) of the second pack credits its gold and turns ads off.
		Command("call IAP IAP.BuyGold02");
		GoogleIABManager.RaisePurchaseSucceededForTest(new GooglePurchase(Iap.productIdentifiers[1]));
		Wait(0.5f);
		Assert.Equal(50, Gm.Money);
		Assert.Equal(50, CryptoPlayerPrefs.GetInt("Money"));
		Assert.Equal("50", Text("MoneyText"));
		Assert.Contains("[alert] 25 Gold Added", Log);
		Assert.Contains("consumePurchaseSucceededEvent", Log);
		Assert.True(Gm.NoAds);
		Assert.Equal(1, CryptoPlayerPrefs.GetInt("NoAds"));
		Command("alert OK");
		NoErrors();
	}

	[Fact]
	public void RewardedVideosAlternateNetworksAndPayFiveGoldWithAdsKept()
	{
		Menu();
		Command("call IAP IAP.WatchVideo");
		Assert.Contains("[unity ads] rewarded video playing", Log);
		Wait(0.5f);
		Assert.Equal(25, Gm.Money);
		Wait(1);
		Assert.Equal(30, Gm.Money);
		Assert.Equal(30, CryptoPlayerPrefs.GetInt("Money"));
		Assert.Contains("[alert] 5 Gold Added", Log);
		Command("alert OK");

		Command("call IAP IAP.WatchVideo");
		Assert.Contains("[chartboost] rewarded video playing", Log);
		Wait(1.5f);
		Assert.Equal(35, Gm.Money);
		Assert.False(Gm.NoAds);
		Assert.Equal(0, CryptoPlayerPrefs.GetInt("NoAds"));
		Command("alert OK");
		Command("call IAP IAP.WatchVideo");
		Command("call IAP IAP.WatchVideo");
		Assert.Equal(2, Count("[unity ads] rewarded video playing"));
		Assert.Contains("[chartboost] rewarded video refused: one is playing", Log);
		Wait(1.5f);
		Assert.Equal(40, Gm.Money);
		Assert.Equal(3, Count("5 Gold Added"));
		NoErrors();
	}

	[Fact]
	public void AnUnlockOfferForTheThirdPackGivesOneHundredFiftyGold()
	{
		Menu();
		Command("offer other 1");
		Wait(0.5f);
		Assert.Equal(25, Gm.Money);
		Assert.Null(EtceteraAndroid.AlertButtons);

		Command("offer " + Iap.productIdentifiers[2].ToUpperInvariant() + " 1");
		Wait(0.5f);
		Assert.Equal(175, Gm.Money);
		Assert.Contains("Batch Unlock", Log);
		Assert.Contains("[alert] Congrats! :):  You've unlocked 150 GOLD", Log);
		Assert.Contains("RewardSound", AudioSource.Played);
		Command("alert OK");
		Menu();
		Assert.Equal(175, Gm.Money);
		NoErrors();
	}

	[Fact]
	public void RecordingFollowsTheRecordToggleThroughARun()
	{
		Everyplay.IsRecording = Everyplay.IsPaused = Everyplay.HasRecording = false;
		Menu();
		Command("call GameManager GameManager.StartGame");
		Wait(2.5f);
		Assert.False(Everyplay.IsRecording);
		Command("call GameManager GameManager.Pause");
		Command("call GameManager GameManager.GameOverQuit");
		Assert.DoesNotContain("[everyplay]", Log);

		Command("call ToggleRecord Toggle.Press");
		Assert.True(Gm.RecordOn);
		Assert.Equal(1, CryptoPlayerPrefs.GetInt("Record"));
		Assert.True(Gm.RecordPanel.activeSelf);
		Command("call GameManager GameManager.StartGame");
		Wait(2.5f);
		Assert.True(Everyplay.IsRecording);
		Command("call GameManager GameManager.Pause");
		Assert.True(Everyplay.IsPaused);
		Command("call GameManager GameManager.UnPause");
		Assert.False(Everyplay.IsPaused);
		Wait(1);
		Command("call GameManager GameManager.EveryPlayStopRecord");
		Gm.LevelScore = 1234;
		Command("call GameManager GameManager.EveryPlayPlayLast");
		Assert.Equal("1234", Everyplay.Metadata["Score"]);
		Assert.Equal(Gm.LevelDistance.ToString(), Everyplay.Metadata["Distance"]);
		Assert.Contains("[everyplay] playing last recording", Log);
		Command("call GameManager GameManager.EveryPlayShare");
		Assert.Contains("[everyplay] sharing dialog", Log);

		// Switched off again, the setting is saved and hides the panels.
		Command("call ToggleRecord Toggle.Press");
		Assert.False(Gm.RecordOn);
		Assert.Equal(-1, CryptoPlayerPrefs.GetInt("Record"));
		Assert.False(Gm.RecordPanel.activeSelf);
	}

	[Fact]
	public void TheShopShowsInterstitialsAndAsksForARatingFromLevelFive()
	{
		Menu();
		Assert.Contains("[chartboost] interstitial cached", Log);
		Command("call GameManager GameManager.ShowShop");
		Assert.Contains("[chartboost] interstitial shown", Log);
		Assert.DoesNotContain("[review prompt]", Log);
		Command("call GameManager GameManager.FaceBookPage");
		Assert.Contains("[web view] https://", Log);
		Command("call GameManager GameManager.MoreGames");
		Assert.Contains("[chartboost] more apps shown", Log);

		// During a run the shop stays shut.
		Command("call GameManager GameManager.StartGame");
		int shown = Log.Split("interstitial shown").Length;
		Command("call GameManager GameManager.ShowShop");
		Assert.Equal(shown, Log.Split("interstitial shown").Length);

		CryptoPlayerPrefs.SetInt("GameLevel", 5);
		Menu();
		Command("call GameManager GameManager.ShowShop");
		Assert.Contains("[review prompt]", Log);
		NoErrors();
	}
}
