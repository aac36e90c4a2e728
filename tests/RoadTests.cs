// Road pieces and obstacles, and the rider's visuals and sound, in scene 1, then the randomisers' choices,
// the obstacles' crashes and rolls, the bridge collapse, the ramp coin row, pool reuse and the shadow sprite rule.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Loads scene 1 and checks the road's pieces and obstacles, the rider's sound, camera and shadows,
/// and how obstacles take lives, mostly by reading the public fields of the scene's components. The
/// helpers drive the game: RideTo waits until the player's z passes a mark, Reenable turns an
/// object off and on so it rolls its choice again, Count tallies how many rolls meet a condition,
/// and Lane opens every lane and steers through PathManagerMy directly. Some tests start a run with
/// StartGame and ride to road marks, while others stay before the start and call components by
/// hand. Random choices are checked either with ranges over many rolls or by requiring every choice
/// to turn up.
/// </summary>
public class RoadTests : GameTest
{
	/// <summary>
	/// Polls every 0.05 s for at most 600 steps, so it gives up after 30 s of game time even if z
	/// is never reached, and the assertions that follow then fail.
	/// </summary>
	static void RideTo(float z)
	{
		var p = Obj("Player").transform;
		for (int i = 0; i < 600 && p.position.z < z; i++) Wait(0.05f);
	}

	/// <summary>
	/// Turning the object off and then on triggers its disable and enable handlers, which is how
	/// the tests make a randomiser roll again; an object that was already inactive is simply
	/// switched on.
	/// </summary>
	static void Reenable(GameObject g) { g.SetActive(false); g.SetActive(true); }

	/// <summary>
	/// Calls roll and then hit n times and counts the trues. hit is read at once, with no wait, so
	/// the roll has to take effect inside the call. Example: Count(400, …) at 50% odds should give
	/// about 200.
	/// </summary>
	static int Count(int n, Action roll, Func<bool> hit) => Enumerable.Range(0, n).Count(i => { roll(); return hit(); });

	/// <summary>
	/// Coins that have gone back to the pool are inactive, so they are left out even while they are
	/// still children of the ramp.
	/// </summary>
	static Coin[] ActiveCoins(Component ramp) => ramp.GetComponentsInChildren<Coin>().Where(c => c.gameObject.activeInHierarchy).ToArray();

	/// <summary>
	/// Reads a public field by reflection, with the name built as field + "0" + i, so i must be one
	/// digit: Part(b, "Trigger", 2) reads Trigger02.
	/// </summary>
	static GameObject Part(GapBridgePosition b, string field, int i) => (GameObject)typeof(GapBridgePosition).GetField(field + "0" + i).GetValue(b);

	/// <summary>Steers the riding rider onto lane x (-2, 0, 2) of an open road, first putting it at road z if given.</summary>
	static void Lane(float x, float z = -1)
	{
		// Lane numbers 1 to 3 map to x as lane = x / 2 + 2: x -2 gives 1, x 0 gives 2, x 2 gives
		// 3.
		var pm = Find<PathManagerMy>();
		// Opens all three lanes first, so a ramp's lane limits left over from earlier do not block
		// the moves below.
		pm.AllLanes();
		// Sets the rider's distance along the road directly. The default z of -1 keeps the rider
		// where it is.
		if (z >= 0) Obj("Player").GetComponent<hoMove>().distance = z;
		// Takes at most two single-lane steps, which is enough to go from any lane to any other.
		// Example: going from lane 3 to x -2 takes two MoveLeft calls.
		for (int i = 0; i < 2; i++) if (pm.PathNumber > x / 2 + 2) pm.MoveLeft(); else if (pm.PathNumber < x / 2 + 2) pm.MoveRight();
	}

	/// <summary>
	/// Loads scene 1 without touching the save, lets it settle for a second, then starts the run
	/// and returns the GameManager.
	/// </summary>
	static GameManager Ride()
	{
		Load(1);
		Wait(1);
		Command("call GameManager GameManager.StartGame");
		return Find<GameManager>();
	}

	/// <summary>Where an obstacle and its parts stand, which of them show and with which texture.</summary>
	static string Look(string name) => string.Join(" ", Obj(name).GetComponentsInChildren<Transform>().Where(t => t.gameObject.activeInHierarchy)
		.Select(t => t.name + t.position + t.GetComponent<Renderer>()?.material.mainTexture?.name));

	/// <summary>
	/// Before the start the ramp stands on one of the three lanes with 13 active coins. By z 122
	/// the bridge has picked one part, and only that part's trigger and fall clip are on.
	/// </summary>
	[Fact]
	public void ARunMeetsTheRampCoinsTheCollapsingBridgeAndTheFallingTree()
	{
		Load(1);
		Wait(1);
		var ramp = Find<RampsPosition>();
		var bridge = Find<GapBridgePosition>();
		Assert.Contains(ramp.transform.position.x, new[] { -2f, 0f, 2f });
		Assert.Equal(13, ActiveCoins(ramp).Length);

		Command("call GameManager GameManager.StartGame");
		RideTo(122);
		// Stays 0 while the bridge is whole, so a value from 1 to 3 shows that the collapse has
		// run.
		int part = bridge.BridgeColapsePart;
		Assert.InRange(part, 1, 3);
		for (int i = 1; i <= 3; i++)
		{
			Assert.Equal(i == part, Part(bridge, "Trigger", i).activeSelf);
			Assert.Equal(i != part, Part(bridge, "BridgeBreakNoAnimation", i).activeSelf);
		}
		Assert.True(Obj("BridgeBreak0" + part).GetComponent<Animation>().IsPlaying("BridgeFall0" + part));

		// The tree beside the road falls at 250 m.
		var fall = Obj("FallingTree").GetComponent<ObsticleTrigger>();
		// Puts the rider on the middle lane 5 m before the 250 m mark, so the tree's fall is
		// reached after a short ride.
		Lane(0, 245);
		RideTo(251);
		Assert.True(fall.AnimationMesh.GetComponent<Animation>().IsPlaying("TreeStump14"));
		// The leaves are still hidden as the fall clip starts; they and the dust appear within 0.9
		// s.
		Assert.False(fall.ParticlesLeaves.activeSelf);
		Wait(0.9f);
		Assert.True(fall.ParticlesLeaves.activeSelf && fall.ParticlesDust.activeSelf);
		Assert.True(fall.AudioSoundScript.GetComponent<AudioSource>().isPlaying);
		NoErrors();
	}

	[Fact]
	public void TheRiderRidesWithWindCameraTiltBirdsAndTunnelLight()
	{
		Load(1);
		Wait(1);
		var wind = Obj("WindAudio").GetComponent<AudioSource>();
		Assert.True(wind.isPlaying && wind.loop);
		Assert.Equal(0.5f, wind.volume);
		Assert.StartsWith("Wind", wind.clip.name);
		var tilt = Find<CameraTilt>();
		Assert.InRange(tilt.distance, 0.035f, 0.05f);   // a quarter of the way in 1 s of 4
		var birds = Obj("Birds").transform;
		// The birds start 5 units up and have reached BirdsTarget's local position 3.6 s after the
		// load.
		Assert.Equal(new Vector3(0, 5, 0), birds.localPosition);
		Wait(2.6f);
		Assert.Equal(Obj("BirdsTarget").transform.localPosition, birds.localPosition);
		Wait(1);
		// At 4.6 s after the load the four-second tilt is over and holds at 0.17.
		Assert.Equal(0.17f, tilt.distance, 4);

		// In the tunnel the light dims; out of it the light comes back and the wind blows again.
		Command("call GameManager GameManager.StartGame");
		var sun = Obj("Sun").GetComponent<Light>();
		var camAudio = Obj("Main Camera").GetComponent<AudioSource>();
		// The sun is at 0.4 by z 180, back at 1.2 by z 202, and from then on the camera's own
		// source loops a wind clip at 0.3.
		RideTo(180);
		Assert.Equal(0.4f, sun.intensity);
		RideTo(202);
		Assert.Equal(1.2f, sun.intensity);
		Assert.True(camAudio.isPlaying && camAudio.loop);
		Assert.Equal(0.3f, camAudio.volume);
		Assert.StartsWith("Wind", camAudio.clip.name);
		NoErrors();
	}

	[Fact]
	public void ShowSwitchAndSlideRandomisersKeepTheirOdds()
	{
		Load(1);
		Wait(0.1f);
		// Worked expectations: 50% of 400 is 200, with 170 to 230 allowed; 80% of 400 is 320, with
		// 295 to 345 allowed.
		foreach (var (name, low, high) in new[] { ("ElectricPole", 170, 230), ("Bush", 295, 345) })
		{
			var g = Obj(name);
			Assert.InRange(Count(400, () => Reenable(g), () => g.activeSelf), low, high);   // 50% and 80%
		}
		var sw = Find<ObsticalShowswitch>();
		int first = Count(200, () => Reenable(sw.gameObject), () =>
		{
			// Exactly one of the pair shows after each roll.
			Assert.NotEqual(sw.Obsticale01.activeSelf, sw.Obsticale02.activeSelf);
			// Counts the rolls that pick the first obstacle; 75 to 125 out of 200 means about
			// half.
			return sw.ObsticaleChoice == 1 && sw.Obsticale01.activeSelf;
		});
		Assert.InRange(first, 75, 125);
		// Hides both obstacles at once, whichever one was showing.
		sw.UnspawnObsticalNow();
		Assert.False(sw.Obsticale01.activeSelf || sw.Obsticale02.activeSelf);

		// Tree slides: choice 1 the first, 2 the second, 3 both, 4 neither.
		var slide = Obj("TreeSlider").GetComponent<TreeSlider>();
		var looks = new[] { (true, false), (false, true), (true, true), (false, false) };
		var seen = new HashSet<int>();
		for (int i = 0; i < 60; i++)
		{
			// Start is called directly, so each call rolls a new choice without a re-enable.
			slide.Start();
			// ObsticaleChoice runs from 1 to 4, so choice - 1 indexes looks.
			Assert.Equal(looks[slide.ObsticaleChoice - 1], (slide.TreeSlide02.activeSelf, slide.TreeSlide03.activeSelf));
			seen.Add(slide.ObsticaleChoice);
		}
		Assert.Equal(4, seen.Count);
		// With DesertLevel set, 20 calls to Start leave slide 02 on and 03 off, and set
		// DesertLevelTrue.
		Find<GameManager>().DesertLevel = true;
		slide.TreeSlide02.SetActive(true);
		slide.TreeSlide03.SetActive(false);
		for (int i = 0; i < 20; i++) slide.Start();
		Assert.True(slide.DesertLevelTrue && slide.TreeSlide02.activeSelf && !slide.TreeSlide03.activeSelf);
		var cloth = Obj("FavelaCloth").GetComponent<TreeSlider>();
		// 60% of 400 is 240, with 210 to 270 allowed.
		Assert.InRange(Count(400, cloth.Start, () => cloth.FavelaCloth02.activeSelf), 210, 270);   // 60%
	}

	[Fact]
	public void TunnelSpawnerShowsOneRockAtAMarker()
	{
		Load(1);
		Wait(0.1f);
		// Each re-enable shows one of the three rocks and moves the spawner's own z to the chosen
		// marker's z, with choice - 1 indexing the markers.
		var s = Find<TunnelObstacleSpawner>();
		var rocks = new[] { s.TunnelObsticale01, s.TunnelObsticale02, s.TunnelObsticale03 };
		var markers = new[] { s.ObsticalPos01, s.ObsticalPos02, s.ObsticalPos03 };
		var zs = new HashSet<float>();
		for (int i = 0; i < 40; i++)
		{
			Reenable(s.gameObject);
			Assert.Single(rocks, r => r.activeSelf);
			Assert.Equal(markers[s.ObsticaleChoice - 1].transform.position.z, s.transform.position.z);
			zs.Add(s.transform.position.z);
		}
		// All three z values must turn up in 40 rolls, so the three markers must stand at
		// different z.
		Assert.Equal(3, zs.Count);
		s.UnspawnObsticalNow();
		Assert.DoesNotContain(rocks, r => r.activeSelf);
	}

	[Fact]
	public void BeamTrashAndCarsRerollTheirLookFromTheirStartOnEachEnable()
	{
		Load(1);
		Wait(0.6f);
		var beam = Obj("LightBeam").transform;
		bool left = false, right = false;
		for (int i = 0; i < 60; i++)
		{
			Reenable(beam.gameObject);
			// dz is the offset from local z 60. The angle is folded into -180..180, so 325 degrees
			// becomes Repeat(505, 360) - 180 = -35.
			float dz = beam.localPosition.z - 60, angle = Mathf.Repeat(beam.localEulerAngles.z + 180, 360) - 180;
			// The offset must be a whole number of metres from -5 to 4.
			Assert.InRange(dz, -5.001f, 4.001f);
			Assert.Equal(Mathf.Round(dz), dz, 3);
			// At x 0 the beam leans -40 to -31 degrees; at x -7 it leans 30 to 39 degrees. Both
			// sides must appear in 60 rolls.
			if (beam.localPosition.x == 0) { left = true; Assert.InRange(angle, -40.01f, -30.99f); }
			else { right = true; Assert.Equal(-7f, beam.localPosition.x, 3); Assert.InRange(angle, 29.99f, 39.01f); }
		}
		Assert.True(left && right);

		var trash = Obj("Trash").transform;
		// The trash is set to 0.5 degrees. It keeps that angle for 0.4 s after the enable, and by
		// 0.6 s it has turned to some other whole degree.
		trash.localEulerAngles = new Vector3(0, 0.5f, 0);
		Reenable(trash.gameObject);
		Wait(0.4f);
		Assert.Equal(0.5f, trash.localEulerAngles.y, 3);
		Wait(0.2f);
		Assert.Equal(Mathf.Round(trash.localEulerAngles.y), trash.localEulerAngles.y, 2);
		Assert.NotEqual(0.5f, trash.localEulerAngles.y);

		var car = Find<CarVisuals>();
		var renderer = car.GetComponent<Renderer>();
		// Each enable must give a different _CarColor than before, with alpha 1.
		Color before = renderer.material.GetColor("_CarColor");
		Reenable(car.gameObject);
		Color after = renderer.material.GetColor("_CarColor");
		Assert.NotEqual(before, after);
		Assert.Equal(1f, after.a);

		// The floor finder keeps its place when no floor is below it.
		var floor = Obj("FloorPosition").transform;
		// With no floor below it, MoveToFloor leaves the finder at (6, 2, 130).
		floor.GetComponent<ObsticalsSpawnPosition1>().MoveToFloor();
		Assert.Equal(new Vector3(6, 2, 130), floor.position);
	}

	[Fact]
	public void BridgeStandsWholeThenDropsOnePartWhoseLaneFalls()
	{
		Load(1);
		Wait(0.1f);
		var b = Find<GapBridgePosition>();
		var parts = new HashSet<int>();
		for (int n = 0; n < 20; n++)
		{
			Reenable(b.gameObject);
			Wait(0.2f);
			// BridgeChoice 1, 2 and 3 give x = 0.5 × choice - 1, that is -0.5, 0 and 0.5.
			Assert.Equal(0.5f * b.BridgeChoice - 1, b.Bridge.transform.localPosition.x);   // half a metre left, none, right
			// 0.2 s after an enable the bridge is whole: part 0, all three still pieces on, no
			// trigger on and no fall playing.
			Assert.Equal(0, b.BridgeColapsePart);
			for (int i = 1; i <= 3; i++)
			{
				Assert.True(Part(b, "BridgeBreakNoAnimation", i).activeSelf);
				Assert.False(Part(b, "Trigger", i).activeSelf);
				Assert.False(Part(b, "BridgeBreak", i).GetComponent<Animation>().isPlaying);
			}
			// Starts the collapse coroutine by hand; 0.05 s later it has chosen a part and swapped
			// that part for its falling piece.
			b.StartCoroutine(b.BridgeColapse());
			Wait(0.05f);
			int p = b.BridgeColapsePart;
			parts.Add(p);
			for (int i = 1; i <= 3; i++)
			{
				Assert.Equal(i == p, Part(b, "Trigger", i).activeSelf);
				Assert.Equal(i != p, Part(b, "BridgeBreakNoAnimation", i).activeSelf);
				Assert.Equal(i == p, Part(b, "BridgeBreak", i).GetComponent<Animation>().IsPlaying("BridgeFall0" + i));
			}
		}
		Assert.Equal(3, parts.Count);

		// The tunnel block: the rock on the chosen side shows, its box at that lane, 3 wide on a side lane, 1 in the middle.
		b = Obj("TunnelBlock").GetComponent<GapBridgePosition>();
		// Ordered right, middle, left, so index choice - 1 matches the block the choice shows.
		var blocks = new[] { b.TunnelRockBlockRight, b.TunnelRockBlockMid, b.TunnelRockBlockLeft };
		for (int n = 0; n < 10; n++)
		{
			Reenable(b.gameObject);
			Wait(0.1f);
			for (int i = 0; i < 3; i++) Assert.Equal(i == b.BridgeChoice - 1, blocks[i].activeSelf);
			// x = 4 - 2 × choice gives 2, 0 and -2 for choices 1 to 3. The box is 1 wide for the
			// middle choice and 3 wide for a side.
			Assert.Equal(4 - 2 * b.BridgeChoice, b.Bridge.transform.localPosition.x);
			Assert.Equal(b.BridgeChoice == 2 ? 1f : 3f, b.Bridge.transform.localScale.x);
		}
		// The tunnel wall moves to the lane of its chosen marker.
		b = Obj("TunnelWall").GetComponent<GapBridgePosition>();
		Reenable(b.gameObject);
		// The wall uses the opposite mapping: x = 2 × choice - 4 gives -2, 0 and 2.
		Assert.Equal(2 * b.BridgeChoice - 4, b.transform.position.x);
	}

	[Fact]
	public void RampMovesToALaneSetsItsLanesAndLaysThirteenReusedCoinsAlongItsPath()
	{
		Load(1);
		Wait(1);
		var ramp = Find<RampsPosition>();
		var lanes = Obj("RampLanes").GetComponent<RoadEventTrigger>();
		// The coin clones present after the load are counted once. The check at the end requires
		// the same count after ten re-enables, so the row reuses its coins.
		int made = EngineHost.AllGameObjects().Count(g => g.name == "Coin(Clone)");
		Assert.Equal(13, made);
		var picks = new HashSet<int>();
		for (int n = 0; n < 10; n++)
		{
			Reenable(ramp.gameObject);
			int pick = ramp.SpawnPick;
			picks.Add(pick);
			// SpawnPick indexes a child of RampsPositions, and the ramp takes that child's
			// position.
			Assert.Equal(ramp.RampsPositions.transform.GetChild(pick).position, ramp.transform.position);
			// Exactly one lane flag is set: pick 0 sets TwoLanesLeft, pick 1 sets OneLane, pick 2
			// sets TwoLanesRight.
			Assert.Equal((pick == 0, pick == 1, pick == 2), (lanes.TwoLanesLeft, lanes.OneLane, lanes.TwoLanesRight));
			Assert.Empty(ActiveCoins(ramp));   // the old row is back in the pool at once
			Wait(0.6f);
			var row = ActiveCoins(ramp);
			Assert.Equal(13, row.Length);
			// The spacing is 1.5 divided by the path length, as a fraction of the path. Example: a
			// 30 m path gives 0.05, so coin 12 sits at 0.05 + 12 × 0.05 = 0.65 of the way along,
			// lifted 0.5 up.
			Assert.Equal(1.5f / iTween.PathLength(ramp.Path), ramp.offset, 5);
			for (int k = 0; k < 13; k++)
			{
				Vector3 at = iTween.PointOnPath(ramp.Path, 0.05f + k * ramp.offset) + new Vector3(0, 0.5f, 0);
				Assert.Contains(row, c => Vector3.Distance(c.transform.position, at) < 0.01f);
			}
		}
		Assert.Equal(3, picks.Count);
		Assert.Equal(made, EngineHost.AllGameObjects().Count(g => g.name == "Coin(Clone)"));

		// Its lane trigger spans the three lanes wherever it stands: from any lane the rider goes into the ramp's lanes.
		Command("call GameManager GameManager.StartGame");
		var pm = Find<PathManagerMy>();
		for (int pick = 0; pick < 3; pick++)
		{
			while (ramp.SpawnPick != pick) Reenable(ramp.gameObject);
			for (int lane = 1; lane <= 3; lane++)
			{
				// Lane 1, 2 or 3 maps to x -2, 0 or 2, and the rider is placed at z 55, before the
				// ramp's lane trigger.
				Lane(2 * lane - 4, 55);
				Wait(0.4f);
				// The rider ends up in the lane it started from, clamped to the ramp's lanes: pick
				// 0 allows 1 to 2, pick 1 only 2, pick 2 allows 2 to 3. Example: pick 2 from lane
				// 1 gives Clamp(1, 2, 3) = 2.
				Assert.Equal(Mathf.Clamp(lane, pick == 0 ? 1 : 2, pick == 2 ? 3 : 2), pm.PathNumber);
			}
		}
	}

	[Fact]
	public void PooledObstaclesGoBackToTheirPoolAndFixedOnesStay()
	{
		Load(1);
		Wait(0.1f);
		var pool = PoolManager.Pools["Obstacles"];
		var road = Obj("Road23").transform;
		// Spawns a tree from the Obstacles pool at z 200 under Road23.
		var t = pool.Spawn(Obj("TreeObstacle").transform, new Vector3(0, 0, 200), Quaternion.identity, road);
		var ob = t.GetComponent<ObsticleTrigger>();
		Wait(1.1f);   // it finds its despawn parent
		// Unspawn deactivates the tree and moves it under DespawnParent.
		t.gameObject.BroadcastMessage("Unspawn");
		Assert.False(t.gameObject.activeSelf);
		Assert.Same(Obj("DespawnParent").transform, t.parent);
		// The next spawn hands back the same transform, showing it was reused.
		Assert.Same(t, pool.Spawn(Obj("TreeObstacle").transform, Vector3.zero, Quaternion.identity, road));
		Assert.True(t.gameObject.activeInHierarchy);
		// UnspawnObstical deactivates a frame later rather than at once, so the object is still
		// active right after the call.
		ob.UnspawnObstical();   // a frame later
		Assert.True(t.gameObject.activeSelf);
		Wait(0.05f);
		Assert.False(t.gameObject.activeSelf);

		var tree = Obj("Tree");
		// A tree placed in the scene ignores Unspawn: it stays active and keeps its road parent.
		tree.BroadcastMessage("Unspawn");
		Assert.True(tree.activeSelf);
		Assert.Same(road, tree.transform.parent);

		// The fence shows its second part half the time; UnspawnObstical despawns it although it is fixed.
		var fence = Find<RoadObstacle>();
		// 50% of 200 is 100, with 75 to 125 allowed.
		Assert.InRange(Count(200, () => Reenable(fence.gameObject), () => fence.Fence02.activeSelf), 75, 125);
		fence.UnspawnObstical();
		Wait(0.05f);
		Assert.False(fence.gameObject.activeSelf);

		// CentralController: tutorial triggers go and come back; its prefab spawns under the parent.
		var cc = Obj("Road15").GetComponent<CentralController>();
		cc.BroadcastTutorialOff();
		Assert.All(cc.TutorialTriggers, g => Assert.False(g.activeSelf));
		cc.BroadcastTutorialOn();
		Assert.All(cc.TutorialTriggers, g => Assert.True(g.activeSelf));
		// This is checked right after StartCoroutine, so the spawn has to happen before the
		// coroutine's first yield.
		cc.StartCoroutine(cc.SpawnPrefabUnderParent(new Vector3(1, 0, 50), Quaternion.identity, road));
		// Exactly one ObsticleTrigger is expected at (1, 0, 50) directly under the road.
		Assert.Single(road.GetComponentsInChildren<ObsticleTrigger>(), o => o.transform.parent == road && o.transform.position == new Vector3(1, 0, 50));
		NoErrors();
	}

	[Fact]
	public void StandingObstaclesCrashTheRiderOnTheirLaneOnly()
	{
		var gm = Ride();
		Wait(0.6f);
		foreach (string name in new[] { "TrashBins", "StandingCar", "StandingDogBody", "BrokenDownCar", "LeaningTree", "RoadTree",
			"TunnelBlockRocks", "TunnelWall", "StandingDeer" })
		{
			// Each obstacle's Hit object gives its lane (x) and road position (z).
			var box = Obj(name + "Hit").transform.position;
			int lives = gm.StartLifeAmount;
			// First the rider passes 3 m before the box on another lane, the side lane x 2 for a
			// middle box and the middle lane otherwise, and must keep all its lives.
			Lane(box.x == 0 ? 2 : 0, box.z - 3);
			Wait(0.5f);
			Assert.Equal(lives, gm.StartLifeAmount);
			// On the box's own lane the same approach costs exactly one life.
			Lane(box.x, box.z - 3);
			Wait(0.5f);
			Assert.Equal(lives - 1, gm.StartLifeAmount);
			// Lives are reset and the rider is moved back to z 0 on the middle lane before the
			// next obstacle.
			gm.StartLifeAmount = 3;
			Lane(0, 0);
			Wait(1.1f);   // the crash's second of passing through
		}
		NoErrors();
	}

	[Fact]
	public void TheDogAndTheStagCrossAsTheRiderComesAndPlayTheirHitWhenHeRunsIntoThem()
	{
		var gm = Ride();
		foreach (var (body, z) in new[] { ("CrossingDogBody", 228f), ("StagBody", 280f) })
		{
			var t = Obj(body).transform;
			var ob = t.parent.GetComponent<ObsticleTrigger>();
			Lane(2, z - 20);
			Assert.Equal(5f, t.localPosition.x);   // it waits for the rider
			RideTo(z - 1.5f);
			Assert.InRange(t.position.x, -3, 3);   // on the lanes as the rider comes: he rides into it
			// Steers to the lane nearest the animal's x less 0.6, kept within -2 to 2. Example: x
			// 1.8 gives Round(0.6) × 2 = 2.
			Lane(Mathf.Clamp(Mathf.Round((t.position.x - 0.6f) / 2) * 2, -2, 2));
			int lives = gm.StartLifeAmount;
			Wait(0.3f);
			Assert.Equal(lives - 1, gm.StartLifeAmount);
			// The expected clip depends on the flags: getHit_ for a stag, jump for a dog, sweep
			// for a cleaner, working otherwise.
			string hit = ob.Stag ? "getHit_" : ob.Dog ? "jump" : ob.Cleaner ? "sweep" : "working";
			Assert.True(ob.AnimationMesh.GetComponent<Animation>().IsPlaying(hit));
			// A hit sound plays for every animal except cleaners and workers.
			Assert.Equal(!ob.Cleaner && !ob.Worker, ob.AudioSoundScript.GetComponent<AudioSource>().isPlaying);
			// It stands while its hit plays (1 s).
			float x = t.localPosition.x;
			Wait(0.5f);
			Assert.Equal(x, t.localPosition.x);
		}
		// The stag walks on after its hit and is back at its start 3 s later.
		Wait(3.6f);
		// 3.6 s after its hit the stag is back at its start, local x 5.
		Assert.Equal(5f, Obj("StagBody").transform.localPosition.x);
		NoErrors();
	}

	[Fact]
	public void TheHighwayCarDrivesOnInItsLaneAndTheParkedCarPullsOutWithLightsAndSounds()
	{
		var gm = Ride();
		var highway = Obj("HighwayCar").GetComponent<ObsticleTrigger>();
		var car = Obj("PullingOutCar").GetComponent<ObsticleTrigger>();
		Lane(2, 215);
		RideTo(226);
		Assert.True(highway.CarGameObject.transform.position.z > 234);   // away ahead, slower than the rider
		Assert.True(car.AudioSoundScript01.GetComponent<AudioSource>().isPlaying);
		int lives = gm.StartLifeAmount;
		// Waits up to 3 s, in 0.05 s steps, for the highway car to take a life.
		for (int i = 0; i < 60 && gm.StartLifeAmount == lives; i++) Wait(0.05f);
		Wait(0.1f);
		Assert.Equal(lives - 1, gm.StartLifeAmount);
		// The car is hit between z 245 and 255, ahead of where the rider was at z 226.
		Assert.InRange(highway.CarGameObject.transform.position.z, 245, 255);
		Assert.True(highway.AudioSoundScript.GetComponent<AudioSource>().isPlaying);

		// The parked car has pulled out to x = -3 (blocking the left lane) or -4 (clear of it), its left light on.
		Wait(1.1f);
		// Only x -3 blocks the left lane, so a pass 3 m before the car costs a life and plays its
		// sound only in that case.
		float x = car.transform.position.x;
		Assert.Contains(x, new[] { -4f, -3f });
		Assert.True(car.CarLightLeft.activeSelf && !car.CarLightRight.activeSelf);
		lives = gm.StartLifeAmount;
		Lane(-2, car.transform.position.z - 3);
		Wait(0.5f);
		Assert.Equal(x == -3 ? lives - 1 : lives, gm.StartLifeAmount);
		Assert.Equal(x == -3, car.AudioSoundScript.GetComponent<AudioSource>().isPlaying);

		// A highway RoadObstacle turned to 90 degrees (read back as 89.99999) drives toward z 65, its left light on.
		var broken = Obj("BrokenDownCar").GetComponent<RoadObstacle>();
		broken.transform.localEulerAngles = new Vector3(0, 90, 0);
		// AnimalAnimation is called by hand to start the drive. Within 0.5 s the car's local z is
		// between 80 and 91.
		broken.AnimalAnimation();
		Wait(0.5f);
		Assert.InRange(broken.transform.localPosition.z, 80, 91);
		Assert.True(broken.CarLightLeft.activeSelf && !broken.CarLightRight.activeSelf);
		NoErrors();
	}

	[Fact]
	public void EachObstacleRollsItsLookOrPlaceAgainInTheNextRunAndTheRampSwitchJumps()
	{
		Load(1);
		string[] names = { "TrashBins", "StandingCar", "StandingDog", "BrokenDownCar", "LeaningTree", "RoadTree", "TunnelBlock",
			"TunnelWall", "StandingDeer", "CrossingDog", "PullingOutCar", "HighwayCar", "RampSwitch" };
		var looks = names.ToDictionary(n => n, n => new HashSet<string>());
		for (int run = 0; run < 20; run++)
		{
			// each run gets a freshly enabled road, as the rider controller's reset gives it
			Reenable(Obj("Road15"));
			Reenable(Obj("Road23"));
			Wait(0.6f);
			foreach (string n in names) looks[n].Add(Look(n));
			// those with spawn points have moved to one half a second after
			foreach (var o in EngineHost.AllComponents<RoadObstacle>().Where(o => o.PositionsParent))
				Assert.Equal(o.PositionsParent.transform.GetChild(o.SpawnPick).position, o.transform.position);
			// Same rule as for RoadObstacle: an obstacle with a positions parent stands on the
			// child chosen by SpawnPick.
			foreach (var o in EngineHost.AllComponents<ObsticleTrigger>().Where(o => o.PositionsParent))
				Assert.Equal(o.PositionsParent.transform.GetChild(o.SpawnPick).position, o.transform.position);
		}
		// Each name needs at least two different looks in 20 runs. Look includes positions and
		// texture names, so either a new place or a new texture counts.
		Assert.All(names, n => Assert.True(looks[n].Count > 1, n));

		// The street ramp (the favela one on the favela level) jumps the rider on its lane.
		var ramps = Obj("RampSwitch").GetComponent<ObsticleTrigger>();
		// By default the street ramp is on and the favela ramp is off.
		Assert.True(ramps.Ramp.activeSelf && !ramps.FavelaRamp.activeSelf);
		Command("call GameManager GameManager.StartGame");
		// The rider is placed 2 m before the ramp on its lane; within 0.4 s the mesh is more than
		// 1 unit up.
		Lane(ramps.transform.position.x, ramps.transform.position.z - 2);
		Wait(0.4f);
		Assert.True(Find<PathManagerMy>().PlayerMesh.localPosition.y > 1);
		// With Item9 set to 2 in the save, the next load shows the favela ramp instead of the
		// street ramp.
		CryptoPlayerPrefs.SetInt("Item9", 2);
		Load(1);
		Wait(0.1f);
		ramps = Obj("RampSwitch").GetComponent<ObsticleTrigger>();
		Assert.True(ramps.FavelaRamp.activeSelf && !ramps.Ramp.activeSelf);
		NoErrors();
	}

	[Fact]
	public void EachShadowPlayShowsOnlyItsOwnSpriteAndPauseHoldsThemAll()
	{
		Load(1);
		Wait(0.1f);
		var s = Find<ShadowSprite>();
		string[] names = { "StartIdle", "MountBike", "RideIdle", "RideFast", "JumpPlayer", "JumpStart", "JumpEnd", "Slide", "TurnLeft", "TurnRight" };
		PackedSprite Sprite(string n) => (PackedSprite)typeof(ShadowSprite).GetField(n).GetValue(s);
		foreach (string n in names)
		{
			// CurrentAnim is set to -1 first, so the check that follows proves the Play call reset
			// it to 0.
			Sprite(n).CurrentAnim = -1;
			var play = typeof(ShadowSprite).GetMethod(n + "Play");
			// Play methods that take a parameter are passed true.
			play.Invoke(s, play.GetParameters().Length == 0 ? null : new object[] { true });
			foreach (string k in names) Assert.True(Sprite(k).gameObject.activeSelf == (k == n), n + "Play: " + k);
			Assert.Equal(0, Sprite(n).CurrentAnim);
		}
		// With false, TurnLeftPlay sets the frame rate to 30; with true, it sets 105.
		s.TurnLeftPlay(false);
		Assert.Equal(30f, s.TurnLeft.Framerate);
		s.TurnLeftPlay(true);
		Assert.Equal(105f, s.TurnLeft.Framerate);

		s.PauseSprites();
		Assert.All(names, n => Assert.True(Sprite(n).Paused));
		// While paused the frame stays put for 0.1 s. After UnPauseSprites it moves on within 0.05
		// s.
		int frame = s.TurnLeft.CurrentFrame;
		Wait(0.1f);
		Assert.Equal(frame, s.TurnLeft.CurrentFrame);
		s.UnPauseSprites();
		Assert.All(names, n => Assert.False(Sprite(n).Paused));
		Wait(0.05f);
		Assert.NotEqual(frame, s.TurnLeft.CurrentFrame);
		// ShadowsOff hides every sprite in the list.
		s.ShadowsOff();
		Assert.All(names, n => Assert.False(Sprite(n).gameObject.activeSelf));
	}

	[Fact]
	public void RagDollKeysThrowAndRestoreTheRiderAndClipEventsPickThePedalSounds()
	{
		Load(1);
		Wait(0.5f);
		var rag = Find<ragdollScript>();
		var anim = rag.PlayerMesh.GetComponent<Animation>();
		// The bike's velocities are checked against fixed values, while the body parts' z velocity
		// equals ZVelocityForce, 8.
		rag.YVelocityForce = 3;
		rag.ZVelocityForce = 8;
		Command("key Z");
		Assert.False(anim.isPlaying);
		Assert.False(rag.RagDollBike.isKinematic);
		Assert.Equal(10f, rag.RagDollBike.velocity.z, 3);
		Assert.Equal(new Vector3(0, 5, 10), rag.RagDollBike.angularVelocity);
		Assert.True(rag.RagDollParts.All(p => p.isKinematic));   // the body follows 0.1 s later
		Wait(0.12f);
		Assert.True(rag.RagDollParts.All(p => !p.isKinematic));
		Assert.Equal(8f, rag.RagDollParts[0].velocity.z, 3);

		// Key X makes the parts kinematic again and plays myAudio01.
		Command("key X");
		Assert.True(rag.RagDollParts.All(p => p.isKinematic) && rag.myAudio01.isPlaying);
		Command("key C");   // mount: its clip event plays the pedal start sound
		Wait(0.05f);
		Assert.True(anim.IsPlaying("MountBike"));
		Assert.Equal("PedalingStart", rag.myAudio.clip.name);
		Assert.Equal(0.6f, rag.myAudio.volume);
		Command("key V");   // ride: a pedal clip at 0.3; on a ramp a wood clip at 0.5
		Wait(0.05f);
		Assert.True(anim.IsPlaying("RideFast"));
		Assert.StartsWith("Pedaling", rag.myAudio.clip.name);
		Assert.Equal(0.3f, rag.myAudio.volume);
		// PlayPedalingSound is called directly, and OnRamp makes it pick a wood clip.
		rag.OnRamp = true;
		rag.PlayPedalingSound();
		Assert.StartsWith("OnWood", rag.myAudio.clip.name);
		Assert.Equal(0.5f, rag.myAudio.volume);
	}

	[Fact]
	public void BikeShowReelAndRedFlashKeepTheirTiming()
	{
		Load(1);
		var bike = Obj("BikeMesh").GetComponent<Animation>();
		var reel = new[] { (0f, "StartIdle"), (3, "MountBike"), (4.5f, "RideFast"), (7.5f, "TurnLeft"), (8.5f, "TurnRight"),
			(10.5f, "JumpStart"), (12.5f, "JumpEnd"), (14.5f, "JumpPlayer"), (16.5f, "Idle") };
		float now = 0;
		foreach (var (at, clip) in reel)
		{
			// Each clip is checked 0.2 s after its start, and each wait covers only the gap since
			// the last check. Example: from 3.2 s to 4.7 s is a 1.5 s wait.
			Wait(at + 0.2f - now);
			now = at + 0.2f;
			Assert.True(bike.IsPlaying(clip), clip);
		}

		// The flash stays on for some time after each enable, and a re-enable starts that time
		// again. It is still on 0.2 s after the restart and off 0.15 s later, so it lasts between
		// 0.2 and 0.35 s.
		var red = Obj("RedBG");
		red.SetActive(true);
		Wait(0.2f);
		Reenable(red);   // a new flash restarts the timer
		Wait(0.2f);
		Assert.True(red.activeSelf);
		Wait(0.15f);
		Assert.False(red.activeSelf);
	}
}
