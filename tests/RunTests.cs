// Scene 1: a run and its ride (distance, score, lanes, road events), coins and gold, perks with timed
// bars, crashes, lives, the shield and game over, the revive price ladder and the not-enough-gold path.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests : GameTest
{
	/// <summary>A second launch: the first one wrote the save, the tutorial is done; `save` edits it before the start.</summary>
	static GameManager StartRun(Action save = null)
	{
		Load(1);
		CryptoPlayerPrefs.SetInt("TutorialOn", 1);
		save?.Invoke();
		Load(1);
		// these runs meet the ramp on the middle lane (it rolls a lane each time it is enabled)
		var ramp = Find<RampsPosition>();
		while (ramp.SpawnPick != 1) { ramp.gameObject.SetActive(false); ramp.gameObject.SetActive(true); }
		Wait(3.5f);
		Command("call GameManager GameManager.StartGame");
		return Find<GameManager>();
	}

	static void RideTo(GameManager gm, int metres)
	{
		for (int i = 0; i < 1000 && gm.LevelDistance < metres; i++) Wait(0.02f);
		Assert.True(gm.LevelDistance >= metres, "the rider stopped at " + gm.LevelDistance + " m");
	}

	static void Swipe(int side) => Command(side < 0 ? "touch 500 240 300 240" : "touch 300 240 500 240");

	static void Crash(float wait = 1.5f)
	{
		Command("call GameManager GameManager.GameOver Tree");
		Wait(wait);
	}

	/// <summary>Crashes until the lives are gone and the run is over, then waits for the revive offer.</summary>
	static void CrashToGameOver(GameManager gm)
	{
		CrashUntilOver(gm);
		Assert.True(gm.GameOverTrue);
		for (int i = 0; i < 50 && !gm.SaveMeMenu.activeSelf; i++) Wait(0.1f);   // 2 s after the crash that ended it
		Assert.True(gm.SaveMeMenu.activeSelf);
	}


	[Fact]
	public void StartGameRidesCountsMetresAndScoreAndSteersWithinTheLanesTheRoadAllows()
	{
		var gm = StartRun();
		var pm = Find<PathManagerMy>();
		var rider = Obj("Player").transform;
		Assert.True(gm.GameStarted);
		Wait(2.1f);
		Assert.False(Obj("MenuGroup").activeSelf);
		Assert.True(Obj("CamGui").activeSelf);
		Assert.True(Find<CamFolow02>().Startfollowing);

		// Metres go to both counters and the score shows them (nothing else collected yet).
		RideTo(gm, 12);
		Assert.Equal(gm.LevelDistance, pm.LevelDistance);
		Assert.Equal(gm.LevelDistance.ToString(), gm.ScoreTextGUI.text);
		Assert.Equal(gm.LevelDistance, rider.position.z, 0);

		// Swipes change lane within the three lanes.
		Swipe(-1);
		Assert.Equal(1, pm.PathNumber);
		Assert.Equal(-2f, rider.position.x, 1);
		Swipe(-1);
		Assert.Equal(1, pm.PathNumber);
		Swipe(1);
		Swipe(1);
		Assert.Equal(3, pm.PathNumber);
		Assert.Equal(2f, rider.position.x, 1);
		Swipe(1);
		Assert.Equal(3, pm.PathNumber);

		// The ramp (placed on the middle lane) narrows the road to one lane: the rider is moved in and held there ...
		Assert.True(Obj("RampLanes").GetComponent<RoadEventTrigger>().OneLane);
		RideTo(gm, 60);
		Assert.Equal(2, pm.PathNumber);
		Assert.Equal(0f, rider.position.x, 1);
		Swipe(-1);
		Assert.Equal(2, pm.PathNumber);
		// ... until the road opens again after it.
		RideTo(gm, 82);
		Swipe(-1);
		Assert.Equal(1, pm.PathNumber);

		// Every 100 m the distance shows for 3 s; the score is metres + 5 a coin + 25 a perk.
		RideTo(gm, 100);
		Assert.Equal("100 m", gm.DistanceTextGUI.text);
		Assert.True(gm.LevelCoinsCollected > 0 && gm.LevelPerksCollected == 0);
		Assert.Equal(gm.LevelDistance + 5 * gm.LevelCoinsCollected, gm.LevelScore);
		Assert.Equal(gm.LevelScore.ToString(), gm.ScoreTextGUI.text);
		Wait(3.1f);
		Assert.Equal("  ", gm.DistanceTextGUI.text);
		Assert.Equal(gm.LevelDistance, pm.LevelDistance);
		NoErrors();
	}

	[Fact]
	public void GoldBarsAreSavedOnceATimeAndTheCoinDoublerCountsEachCoinTwice()
	{
		var gm = StartRun();
		Assert.Equal(25, gm.Money);
		RideTo(gm, 26);
		Assert.Equal(26, gm.Money);
		Assert.Equal(26, CryptoPlayerPrefs.GetInt("Money"));
		Assert.Contains("PerkPickUpSoundGold", AudioSource.Played);
		Assert.False(Obj("GoldBar").activeSelf);
		// A second gold pickup within 2 s does not count; after that it does.
		gm.GoldPickUp();
		Assert.Equal(26, gm.Money);

		// The coin doubler on the right lane: each ramp coin counts 2 while it lasts (5 s).
		Swipe(1);
		RideTo(gm, 41);
		Assert.True(gm.CoinDoublerOn);
		Assert.True(gm.PerkCoinDoublerImage.activeSelf);
		Wait(0.6f);
		gm.GoldPickUp();
		Assert.Equal(27, CryptoPlayerPrefs.GetInt("Money"));
		RideTo(gm, 85);
		Assert.True(gm.LevelCoinsCollected > 0);
		Assert.Equal(0, gm.LevelCoinsCollected % 2);
		Assert.Equal(gm.LevelCoinsCollected.ToString(), gm.CoinsTextGUI.text);
		Assert.Equal(gm.LevelDistance + 5 * gm.LevelCoinsCollected, gm.LevelScore);
		Wait(1f);
		Assert.False(gm.CoinDoublerOn);
		Assert.False(gm.PerkCoinDoublerImage.activeSelf);
		int coins = gm.LevelCoinsCollected;
		Command("call GameManager GameManager.CoinPickUp 5");
		Assert.Equal(coins + 5, gm.LevelCoinsCollected);

		// Coins and the run's money stay after the run: game over and quit to the game-over screen.
		CrashToGameOver(gm);
		Command("call GameManager GameManager.QuitFromGameOver");
		Assert.Equal(gm.LevelCoinsCollected, CryptoPlayerPrefs.GetInt("Coins"));
		Assert.Equal(27, CryptoPlayerPrefs.GetInt("Money"));
		NoErrors();
	}

	[Fact]
	public void PerkBarsEmptyOverThePerkTimeAndTheMagnetPullsEveryRampCoin()
	{
		var gm = StartRun();
		var pm = Find<PathManagerMy>();
		var magnet = Find<CoinsMagnet>();
		var shield = gm.Road15.transform.Find("PerkShield").gameObject;
		RideTo(gm, 10);
		Swipe(-1);
		RideTo(gm, 41);
		Assert.True(gm.PerkMagnet && pm.PerkActive && magnet.PerkMagnetTrue);
		Assert.Equal(1, gm.LevelPerksCollected);
		Assert.True(gm.PerkMagnetImage.activeSelf);
		Assert.InRange(gm.PerkMagnetImageUI.fillAmount, 0.95f, 1f);
		Wait(2.4f);
		Assert.InRange(gm.PerkMagnetImageUI.fillAmount, 0.4f, 0.55f);
		// The ramp's coins all come to the rider while the magnet lasts (5 s).
		// All 13 coins of the row, pulled to the rider in the air too.
		RideTo(gm, 91);
		Assert.Equal(13, gm.LevelCoinsCollected);
		Assert.False(gm.PerkMagnet || pm.PerkActive || magnet.PerkMagnetTrue);
		Assert.False(gm.PerkMagnetImage.activeSelf);
		Assert.Equal(0f, gm.PerkMagnetImageUI.fillAmount, 2);
		Assert.Contains("PerkEndSound", AudioSource.Played);

		// Invisibility (5 s / 1.5): the rider passes through crashes; its bar empties at 3.3 s, the perk ends 1 s later.
		Command("call GameManager GameManager.PerkInvesibiltyOnActivate");
		Assert.True(gm.InvesibiltyOn && pm.StopColliding && gm.PerkBoostImage.activeSelf && gm.PerkBoostImageBlur.activeSelf);
		// While a perk runs, the shield on the road (95 m) is taken away but does not start.
		RideTo(gm, 97);
		Assert.False(shield.activeSelf);
		Assert.False(gm.ShieldOn);
		Assert.Equal(2, gm.LevelPerksCollected);
		Wait(3.4f - 0.5f);
		Assert.Equal(0f, gm.PerkBoostImageUI.fillAmount, 2);
		Assert.False(pm.StopColliding);
		Assert.True(gm.InvesibiltyOn);
		Wait(1f);
		Assert.False(gm.InvesibiltyOn || gm.PerkOnCantDie || pm.PerkActive);
		Assert.False(gm.PerkBoostImage.activeSelf);

		// The boost: 5 s faster and unhurt, then back to the bike's speed.
		var move = Obj("Player").GetComponent<hoMove>();
		Command("call GameManager GameManager.PerkBoostOnActivate");
		Assert.True(gm.BoostOn && gm.PerkOnCantDie && pm.StopColliding);
		Wait(0.1f);
		Assert.Equal(15f, move.speed);
		Wait(5f);
		Assert.False(gm.BoostOn || gm.PerkOnCantDie || pm.StopColliding);
		Wait(1.1f);
		Assert.Equal(10f, move.speed);

		// Invisibility taken while a magnet lasts still guards the rider when the magnet ends.
		Command("call GameManager GameManager.PerkMagnetOnActivate");
		Wait(2f);
		Command("call GameManager GameManager.PerkInvesibiltyOnActivate");
		Wait(3.2f);
		Assert.True(gm.InvesibiltyOn && gm.PerkOnCantDie && !gm.PerkMagnet);
		NoErrors();
	}

	[Fact]
	public void TheMagnetBringsEveryRampCoinToTheRiderOnTheFarLaneAtBoostSpeed()
	{
		// The ramp rolled onto the left lane, the rider on the right one (the ramp's lanes bring it one lane over).
		var gm = StartRun();
		var ramp = Find<RampsPosition>();
		while (ramp.SpawnPick != 0) { ramp.gameObject.SetActive(false); ramp.gameObject.SetActive(true); }
		RideTo(gm, 42);
		Swipe(1);
		RideTo(gm, 50);
		Command("call GameManager GameManager.PerkBoostOnActivate");
		Command("call GameManager GameManager.PerkMagnetOnActivate");
		RideTo(gm, 100);
		Assert.Equal(13, gm.LevelCoinsCollected);
	}

	[Fact]
	public void CoinSoundsRiseInPitchForQuickPickUpsFallBackAfterAPauseAndStayQuietWithSoundOff()
	{
		var gm = StartRun();
		var rider = Obj("Player").transform;
		var coin = Find<RampsPosition>().Coin.transform;
		void PickUp(float wait)
		{
			PoolManager.Pools["Coins"].Spawn(coin, rider.position, Quaternion.identity, Obj("World").transform);
			Wait(wait);
		}
		AudioSource.Played.Clear();
		PickUp(0.2f);
		PickUp(0.2f);
		PickUp(2f);
		PickUp(0.2f);
		Command("call ToggleSound Toggle.Press");
		PickUp(0.2f);
		Assert.Equal(5, gm.LevelCoinsCollected);
		Assert.Equal(new[] { "CoinSound at pitch 1", "CoinSound at pitch 2", "CoinSound at pitch 3", "CoinSound at pitch 1" },
			AudioSource.Played.Where(p => p.StartsWith("CoinSound")));
	}

	[Fact]
	public void CrashesTakeTheShieldThenLivesThenEndTheRunAndThrowTheRider()
	{
		// Top gear 4 gives the shield 2 extra hits.
		var gm = StartRun(() => CryptoPlayerPrefs.SetInt("Item3", 4));
		var pm = Find<PathManagerMy>();
		Assert.Equal(2, gm.GearPerkShieldAmount);
		RideTo(gm, 96);
		Assert.True(gm.ShieldOn && gm.PerkShieldImage.activeSelf);
		Assert.Equal("2", gm.GearPerkShieldAmountText.text);
		Crash(0.1f);
		Assert.Equal(1, gm.GearPerkShieldAmount);
		Assert.Equal("1", gm.GearPerkShieldAmountText.text);
		Crash(0.1f);
		Assert.Equal(0, gm.GearPerkShieldAmount);
		Assert.True(gm.ShieldOn);
		Crash(0.1f);
		Assert.False(gm.ShieldOn || gm.PerkOnCantDie);
		Assert.Equal(3, gm.StartLifeAmount);

		// The bridge breaks under one lane as the rider rides onto it; falling there costs a life and gives 1 s of
		// passing through.
		RideTo(gm, 123);
		var bridge = Find<GapBridgePosition>();
		int lane = bridge.Trigger01.activeSelf ? 1 : bridge.Trigger02.activeSelf ? 2 : 3;
		while (pm.PathNumber > lane) Swipe(-1);
		while (pm.PathNumber < lane) Swipe(1);
		RideTo(gm, 131);
		Assert.Equal(2, gm.StartLifeAmount);
		Assert.Equal("X 2", gm.StartLifeAmountText.text);
		Assert.True(pm.StopColliding);
		Wait(1.2f);
		Assert.False(pm.StopColliding);
		Command("call GameManager GameManager.GameOver Tree");
		Assert.True(gm.RedBG.activeSelf);
		Wait(1f);
		Assert.False(gm.RedBG.activeSelf);
		Assert.Equal("X 1", gm.StartLifeAmountText.text);
		Crash();
		Assert.Equal(0, gm.StartLifeAmount);
		Assert.False(gm.StartLife);
		Assert.Equal(" ", gm.StartLifeAmountText.text);
		Assert.False(gm.GameOverTrue);

		// With no lives, a perk that keeps the rider alive still saves the run.
		Command("call GameManager GameManager.PerkBoostOnActivate");
		Crash(0.1f);
		Assert.False(gm.GameOverTrue);
		Wait(5f);

		// The next crash ends the run: the rider stops and is thrown by the tree's force.
		Crash(0.1f);
		Assert.True(gm.GameOverTrue);
		Assert.InRange(pm.ZVelocityForce, -9, -5);
		Assert.InRange(pm.YVelocityForce, 0, 4);
		Assert.False(pm.RagDoll.RagDollBike.isKinematic);
		Assert.Equal(Find<GameManager>().CamGameOverTarget.transform, Find<CamFolow02>().Target);
		Assert.Equal(1, CryptoPlayerPrefs.GetInt("CrashCountAchivment"));
		int metres = gm.LevelDistance;
		Wait(2f);
		Assert.Equal(metres, gm.LevelDistance);
		Assert.True(gm.SaveMeMenu.activeSelf);
		Assert.Equal("1 GOLD", gm.SaveMePriceText.text);
		Assert.Equal("GOLD: 26", gm.MoneyTextGUI.text);
		Assert.Equal(metres + " m", gm.DistanceTextGUI.text);
		// Crashes during the revive offer are ignored.
		Crash();
		Assert.Equal(1, CryptoPlayerPrefs.GetInt("CrashCountAchivment"));
		NoErrors();
	}

	[Fact]
	public void ThePaidReviveChargesGoldGivesALifeAndRidesOnAfterTheCountDownAndHelmetsMakeItFree()
	{
		var gm = StartRun();
		var pm = Find<PathManagerMy>();
		CrashToGameOver(gm);
		Assert.Equal("1 GOLD", gm.SaveMePriceText.text);
		int money = gm.Money;
		// The revive button is tapped on the screen.
		Command("touch 400 240");
		Wait(0.2f);
		Assert.False(gm.SaveMeMenu.activeSelf);
		Assert.Equal(money - 1, gm.Money);
		Assert.Equal(money - 1, CryptoPlayerPrefs.GetInt("Money"));
		Assert.Equal(1, gm.SaveMeCount);
		Assert.True(gm.StartLife);
		Assert.Equal(1, gm.StartLifeAmount);
		Assert.Equal("3", gm.ReviveCounterText.text);
		Assert.True(pm.FromSaveMe);
		int metres = gm.LevelDistance;
		Wait(2.5f);
		Assert.Equal("1", gm.ReviveCounterText.text);
		Assert.Equal(metres, gm.LevelDistance);
		Wait(1f);
		Assert.Equal("GO!", gm.ReviveCounterText.text);
		Assert.False(pm.FromSaveMe);
		Wait(1f);
		Assert.True(gm.LevelDistance > metres + 5);
		Assert.False(gm.ReviveCounterText.gameObject.activeSelf);
		Assert.Equal(Obj("Player").transform, Find<CamFolow02>().Target);

		// Helmet 5 takes 3 off every price: the first revive is free and gives no life back.
		gm = StartRun(() => CryptoPlayerPrefs.SetInt("Item2", 5));
		CrashToGameOver(gm);
		Assert.Equal(0, gm.SaveMePrice);
		Assert.Equal("FREE", gm.SaveMePriceText.text);
		money = gm.Money;
		Command("touch 400 240");
		Wait(0.2f);
		Assert.Equal(money, gm.Money);
		Assert.Equal(1, gm.SaveMeCount);
		Assert.False(gm.StartLife);
		NoErrors();
	}

	[Fact]
	public void RevivePricesClimbOneTwoFourSixEightThenStay()
	{
		var gm = StartRun();
		foreach (int price in new[] { 1, 2, 4, 6, 8 })
		{
			CrashToGameOver(gm);
			Assert.Equal(price + " GOLD", gm.SaveMePriceText.text);
			int money = gm.Money;
			Command("touch 400 240");
			Wait(3.5f);
			Assert.Equal(money - price, CryptoPlayerPrefs.GetInt("Money"));
		}
		CrashToGameOver(gm);
		Assert.Equal("8 GOLD", gm.SaveMePriceText.text);
	}

	[Fact]
	public void WithoutEnoughGoldTheReviveAsksToBuyGoldAndTheShopLeadsBackToTheOffer()
	{
		var gm = StartRun(() => CryptoPlayerPrefs.SetInt("Money", 0));
		var pm = Find<PathManagerMy>();
		Swipe(-1);   // past the gold bar on the middle lane
		CrashToGameOver(gm);
		Assert.Equal(0, gm.Money);
		Assert.Equal("1 GOLD", gm.SaveMePriceText.text);
		// A tap on the revive button does nothing; the revive button's own call asks to buy gold.
		Command("touch 400 240");
		Wait(0.3f);
		Assert.True(gm.SaveMeMenu.activeSelf);
		Assert.Equal(0, gm.SaveMeCount);
		Command("call GameManager GameManager.SaveMeButton");
		Assert.Contains("Not Enough Coins!", Log);
		Assert.True(gm.ShowAlertMoneyBuyTrue && gm.EtceteraFromGameSaveMe);
		Assert.True(Obj("Player").GetComponent<hoMove>().paused);

		// "No Thanks": back to the offer, which may ask again.
		Command("alert No Thanks");
		Assert.False(gm.ShowAlertMoneyBuyTrue || gm.EtceteraFromGameSaveMe);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(gm.SaveMeMenu.activeSelf);
		Assert.False(gm.MenuGroup.activeSelf);
		Command("call GameManager GameManager.SaveMeButton");
		Assert.True(gm.ShowAlertMoneyBuyTrue);

		// "Yes Please!": the gold shop over the run, with the back-to-game panel.
		Command("alert Yes Please!");
		Assert.False(gm.EtceteraFromGameSaveMe);
		Assert.True(gm.MenuGroup.activeSelf && gm.MenuShop.activeSelf && gm.GoldMainPanel.activeSelf);
		Assert.True(gm.MoneyPanelBackToGame.activeSelf);
		Assert.False(gm.MoneyPanel.activeSelf || gm.SaveMeMenu.activeSelf || Obj("ButtonsPanel").activeSelf);
		// Back from the shop: the offer again, the money shown.
		Command("call GameManager GameManager.UnPauseFromShop");
		Assert.False(gm.MenuGroup.activeSelf || gm.GoldMainPanel.activeSelf);
		Assert.True(gm.SaveMeMenu.activeSelf);
		Assert.Equal("GOLD: 0", gm.MoneyTextGUI.text);
		Assert.Equal(0, gm.SaveMeCount);
		// Giving up shows the game-over screen.
		Command("call GameManager GameManager.QuitFromGameOver");
		Assert.True(gm.MenuGameOver.activeSelf);
		Assert.False(gm.GameStarted);
		Assert.False(pm.FromSaveMe);
		NoErrors();
	}
}
