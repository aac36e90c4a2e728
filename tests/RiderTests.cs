// The rider's controller in scene 1: its shadow, the swipe jump and slide over and under the trees, the ramp's coin
// arc, perk pick-ups every PerkRate seconds and a freshly rolled road for each run.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RiderTests : GameTest
{
	/// <summary>A run on a second launch (the tutorial done); `save` edits the save before the start.</summary>
	static (GameManager, PathManagerMy) StartRun(Action save = null)
	{
		Load(1);
		CryptoPlayerPrefs.SetInt("TutorialOn", 1);
		save?.Invoke();
		Load(1);
		Wait(3.5f);
		Command("call GameManager GameManager.StartGame");
		return (Find<GameManager>(), Find<PathManagerMy>());
	}

	static void RideTo(float z)
	{
		var p = Obj("Player").transform;
		for (int i = 0; i < 2000 && p.position.z < z; i++) Wait(0.02f);
	}

	static void ToLane(PathManagerMy pm, int lane)
	{
		while (pm.PathNumber > lane) Command("touch 500 240 300 240");
		while (pm.PathNumber < lane) Command("touch 300 240 500 240");
	}

	/// <summary>The shadow sprites shown: exactly one is expected while riding.</summary>
	static string Shadow() => string.Join(",", Obj("Shadow").GetComponentsInChildren<PackedSprite>(true).Where(s => s.gameObject.activeSelf).Select(s => s.name));

	static Coin[] RampCoins() => Find<RampsPosition>().GetComponentsInChildren<Coin>().Where(c => c.gameObject.activeInHierarchy).ToArray();

	[Fact]
	public void TheShadowFollowsTheRiderWhoJumpsOverTheFloorTreeAndSlidesUnderTheSlideTree()
	{
		var (gm, pm) = StartRun();
		var box = Obj("Player").GetComponent<Collider>();
		pm.PerkRate = 1000;   // no perk in the way, and only the trees under test on the lanes
		foreach (var o in new[] { "StandingDog", "BrokenDownCar", "LeaningTree", "RoadTree", "TunnelBlock", "TunnelWall", "StandingDeer" })
			Obj(o).SetActive(false);
		Wait(0.1f);
		Assert.Equal("RideFast", Shadow());
		Command("touch 500 240 300 240");
		Assert.Equal("TurnLeft", Shadow());
		Assert.Equal(105f, pm.ShadowScript.TurnLeft.Framerate);
		Command("touch 500 240 300 240");   // the left edge: refused
		Assert.Equal((1, 30f), (pm.PathNumber, pm.ShadowScript.TurnLeft.Framerate));
		Wait(0.4f);
		Assert.Equal("RideFast", Shadow());
		Command("call GameManager GameManager.Pause");
		Assert.True(pm.ShadowScript.RideFast.Paused);
		Command("call GameManager GameManager.UnPause");
		Assert.False(pm.ShadowScript.RideFast.Paused);

		// The slide tree over the left lane at 110 m: standing, the rider's box reaches into the tree's.
		Find<TreeSlider>().TreeSlide02.SetActive(true);
		RideTo(85);
		ToLane(pm, 1);
		RideTo(103);
		Command("touch 400 400 400 200");
		Assert.Equal("Slide", Shadow());
		Command("touch 400 200 400 400");   // no jump while sliding
		Assert.Equal("Slide", Shadow());
		RideTo(112);
		Assert.Equal(3, gm.StartLifeAmount);
		Wait(1);
		Assert.Equal(("RideFast", 1.5f), (Shadow(), box.size.y));

		// Past the bridge to the floor tree on the middle lane (210 m): a swipe up jumps it, box and all.
		RideTo(121);
		ToLane(pm, Find<GapBridgePosition>().BridgeColapsePart == 1 ? 2 : 1);
		RideTo(135);
		ToLane(pm, 2);
		RideTo(204);
		Command("touch 400 200 400 400");
		Assert.Equal("JumpStart", Shadow());
		Wait(0.3f);
		Assert.Equal("JumpPlayer", Shadow());
		Command("touch 400 200 400 400");   // no second jump in the air
		Assert.Equal("JumpPlayer", Shadow());
		RideTo(212);
		Assert.Equal(3, gm.StartLifeAmount);
		Wait(0.5f);
		Assert.Equal(("JumpEnd", 0.75f), (Shadow(), box.center.y));
		Wait(0.4f);
		Assert.Equal("RideFast", Shadow());

		// The fall that ends the run takes every shadow away.
		gm.StartLife = false;
		Command("call GameManager GameManager.GameOver Tree");
		Assert.True(gm.GameOverTrue);
		Assert.Equal("", Shadow());
		NoErrors();
	}

	[Fact]
	public void TheRampLanesCoinsAreAllCaughtAndEachRunRidesAFreshRoadWithItsPickUps()
	{
		var (gm, pm) = StartRun();
		var ramp = Find<RampsPosition>();
		// Coins lie above the standing rider's reach: only the rising box catches them.
		Assert.Contains(RampCoins(), c => c.transform.position.y > 1.5f);
		RideTo(50);
		ToLane(pm, (int)ramp.transform.position.x / 2 + 2);
		RideTo(90);
		Assert.Equal(13, gm.LevelCoinsCollected);
		Assert.Empty(RampCoins());

		// Game over, the game-over screen: the ramp lays its coins again for the next run ...
		CrashUntilOver(gm);
		Wait(1);
		Command("call GameManager GameManager.QuitFromGameOver");
		Wait(0.6f);
		Assert.Equal(13, RampCoins().Length);
		// ... which has its pick-ups, and so has the one after quitting from the pause menu.
		Command("call GameManager GameManager.StartGame");
		Wait(15.5f);
		Assert.Contains(Obj("PerksPool").GetComponentsInChildren<RoadEventTrigger>(), p => p.transform.position.z > pm.transform.position.z);
		Command("call GameManager GameManager.Pause");
		Command("call GameManager GameManager.GameOverQuit");
		Wait(0.6f);
		Assert.Equal(13, RampCoins().Length);
		NoErrors();
	}

	[Fact]
	public void PowerUpSpawnRanksBringPickUpsOnTheAllowedLanesMoreOften()
	{
		// Spawns in 20.5 s: the scene's 15 s before any upgrade, then rank I (10 s) and rank V (5 s).
		foreach (var (rank, spawns) in new[] { (0, 1), (1, 2), (5, 4) })
		{
			var (gm, pm) = StartRun(() => CryptoPlayerPrefs.SetInt("ItemUpgradeStage66", rank));
			var pool = Obj("PerksPool");
			var seen = new HashSet<float>();
			for (int i = 0; i < 205; i++)
			{
				Wait(0.1f);
				foreach (var p in pool.GetComponentsInChildren<RoadEventTrigger>())
				{
					Assert.Contains(Mathf.Round(p.transform.position.x * 100) / 100, new[] { -2f, 0f, 2f });
					seen.Add(p.transform.position.z);
				}
			}
			Assert.Equal(spawns, seen.Count);
		}
		NoErrors();
	}
}
