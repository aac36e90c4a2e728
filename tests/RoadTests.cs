// Jobs 16 (road pieces and obstacles) and 17 (rider visuals and sound) in scene 1, then the randomisers' choices,
// the bridge collapse, the ramp coin row, pool reuse and the shadow sprite rule.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RoadTests : GameTest
{
	static void RideTo(float z)
	{
		var p = Obj("Player").transform;
		for (int i = 0; i < 600 && p.position.z < z; i++) Wait(0.05f);
	}

	static void Reenable(GameObject g) { g.SetActive(false); g.SetActive(true); }

	static int Count(int n, Action roll, Func<bool> hit) => Enumerable.Range(0, n).Count(i => { roll(); return hit(); });

	static Coin[] ActiveCoins(Component ramp) => ramp.GetComponentsInChildren<Coin>().Where(c => c.gameObject.activeInHierarchy).ToArray();

	static GameObject Part(GapBridgePosition b, string field, int i) => (GameObject)typeof(GapBridgePosition).GetField(field + "0" + i).GetValue(b);

	/// <summary>An inactive obstacle with blank parts, as the scene builder fills a scene object.</summary>
	static T Make<T>(Action<T> set) where T : Component
	{
		var g = new GameObject(typeof(T).Name);
		g.SetActive(false);
		var c = g.AddComponent<T>();
		set(c);
		typeof(Scenes).GetMethod("Fill", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { c });
		return c;
	}

	[Fact]
	public void ARunMeetsTheRampCoinsTheCollapsingBridgeTheStagAndTheFallingTree()
	{
		Load(1);
		Wait(1);
		var ramp = Find<RampsPosition>();
		var bridge = Find<GapBridgePosition>();
		Assert.Contains(ramp.transform.position.x, new[] { -2f, 0f, 2f });
		Assert.Equal(13, ActiveCoins(ramp).Length);

		Command("call GameManager GameManager.StartGame");
		RideTo(122);
		int part = bridge.BridgeColapsePart;
		Assert.InRange(part, 1, 3);
		for (int i = 1; i <= 3; i++)
		{
			Assert.Equal(i == part, Part(bridge, "Trigger", i).activeSelf);
			Assert.Equal(i != part, Part(bridge, "BridgeBreakNoAnimation", i).activeSelf);
		}
		Assert.True(Obj("BridgeBreak0" + part).GetComponent<Animation>().IsPlaying("BridgeFall0" + part));

		// The stag starts crossing at 230 m, the tree beside the road falls at 250 m.
		var stag = Obj("StagBody").transform;
		RideTo(229);
		Assert.Equal(5f, stag.localPosition.x);
		RideTo(232);
		Assert.True(stag.localPosition.x < 5);
		var fall = Obj("FallingTree").GetComponent<ObsticleTrigger>();
		RideTo(251);
		Assert.True(fall.AnimationMesh.GetComponent<Animation>().IsPlaying("TreeStump14"));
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
		Assert.Equal(new Vector3(0, 5, 0), birds.localPosition);
		Wait(2.6f);
		Assert.Equal(Obj("BirdsTarget").transform.localPosition, birds.localPosition);
		Wait(1);
		Assert.Equal(0.17f, tilt.distance, 4);

		// In the tunnel the light dims; out of it the light comes back and the wind blows again.
		Command("call GameManager GameManager.StartGame");
		var sun = Obj("Sun").GetComponent<Light>();
		var cam = Obj("Main Camera").GetComponent<AudioSource>();
		RideTo(180);
		Assert.Equal(0.4f, sun.intensity);
		RideTo(202);
		Assert.Equal(1.2f, sun.intensity);
		Assert.True(cam.isPlaying && cam.loop);
		Assert.Equal(0.3f, cam.volume);
		Assert.StartsWith("Wind", cam.clip.name);
		NoErrors();
	}

	[Fact]
	public void ShowSwitchAndSlideRandomisersKeepTheirOdds()
	{
		Load(1);
		Wait(0.1f);
		foreach (var (name, low, high) in new[] { ("ElectricPole", 170, 230), ("Bush", 295, 345) })
		{
			var g = Obj(name);
			Assert.InRange(Count(400, () => Reenable(g), () => g.activeSelf), low, high);   // 50% and 80%
		}
		var sw = Find<ObsticalShowswitch>();
		int first = Count(200, () => Reenable(sw.gameObject), () =>
		{
			Assert.NotEqual(sw.Obsticale01.activeSelf, sw.Obsticale02.activeSelf);
			return sw.ObsticaleChoice == 1 && sw.Obsticale01.activeSelf;
		});
		Assert.InRange(first, 75, 125);
		sw.UnspawnObsticalNow();
		Assert.False(sw.Obsticale01.activeSelf || sw.Obsticale02.activeSelf);

		// Tree slides: choice 1 the first, 2 the second, 3 both, 4 neither.
		var slide = Obj("TreeSlider").GetComponent<TreeSlider>();
		var looks = new[] { (true, false), (false, true), (true, true), (false, false) };
		var seen = new HashSet<int>();
		for (int i = 0; i < 60; i++)
		{
			slide.Start();
			Assert.Equal(looks[slide.ObsticaleChoice - 1], (slide.TreeSlide02.activeSelf, slide.TreeSlide03.activeSelf));
			seen.Add(slide.ObsticaleChoice);
		}
		Assert.Equal(4, seen.Count);
		Find<GameManager>().DesertLevel = true;
		slide.TreeSlide02.SetActive(true);
		slide.TreeSlide03.SetActive(false);
		for (int i = 0; i < 20; i++) slide.Start();
		Assert.True(slide.DesertLevelTrue && slide.TreeSlide02.activeSelf && !slide.TreeSlide03.activeSelf);
		var cloth = Obj("FavelaCloth").GetComponent<TreeSlider>();
		Assert.InRange(Count(400, cloth.Start, () => cloth.FavelaCloth02.activeSelf), 210, 270);   // 60%
	}

	[Fact]
	public void TunnelSpawnerShowsOneRockAtAMarkerAndNoneForASplitMiddleRoll()
	{
		Load(1);
		Wait(0.1f);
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
		Assert.Equal(3, zs.Count);

		// Split tunnel: the marker gives x, z stays, and the middle rock never shows.
		for (int i = 0; i < 3; i++) markers[i].transform.position = new Vector3(2 * i - 2, 0, 200 + i);
		s.TunnelSplit = true;
		float z = s.transform.position.z;
		int none = Count(150, () => Reenable(s.gameObject), () =>
		{
			Assert.False(rocks[1].activeSelf);
			Assert.Equal(2 * s.ObsticaleChoice - 4, s.transform.position.x);
			Assert.Equal(z, s.transform.position.z);
			return !rocks.Any(r => r.activeSelf);
		});
		Assert.InRange(none, 35, 65);
		s.OnlySlideObstical = true;
		Assert.Equal(20, Count(20, () => Reenable(s.gameObject), () => rocks[0].activeSelf && !rocks[2].activeSelf));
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
			float dz = beam.localPosition.z - 60, angle = Mathf.Repeat(beam.localEulerAngles.z + 180, 360) - 180;
			Assert.InRange(dz, -5.001f, 4.001f);
			Assert.Equal(Mathf.Round(dz), dz, 3);
			if (beam.localPosition.x == 0) { left = true; Assert.InRange(angle, -40.01f, -30.99f); }
			else { right = true; Assert.Equal(-7f, beam.localPosition.x, 3); Assert.InRange(angle, 29.99f, 39.01f); }
		}
		Assert.True(left && right);

		var trash = Obj("Trash").transform;
		trash.localEulerAngles = new Vector3(0, 0.5f, 0);
		Reenable(trash.gameObject);
		Wait(0.4f);
		Assert.Equal(0.5f, trash.localEulerAngles.y, 3);
		Wait(0.2f);
		Assert.Equal(Mathf.Round(trash.localEulerAngles.y), trash.localEulerAngles.y, 2);
		Assert.NotEqual(0.5f, trash.localEulerAngles.y);

		var car = Find<CarVisuals>();
		var mat = car.GetComponent<Renderer>();
		Color before = mat.material.GetColor("_CarColor");
		Reenable(car.gameObject);
		Color after = mat.material.GetColor("_CarColor");
		Assert.NotEqual(before, after);
		Assert.Equal(1f, after.a);
		car.Truck = true;
		Reenable(car.gameObject);
		Assert.Equal(after, mat.material.GetColor("_CarColor"));
		car.CarHighWay = true;
		Wait(0.25f);
		Assert.InRange(car.Wheel01.transform.localEulerAngles.x, 80f, 92f);   // 360 a second

		// The floor finder keeps its place on a miss and drops onto a layer-12 floor below it.
		var floor = Obj("FloorPosition").transform;
		floor.GetComponent<ObsticalsSpawnPosition1>().MoveToFloor();
		Assert.Equal(new Vector3(6, 2, 130), floor.position);
		var ground = new GameObject("Ground") { layer = 12 };
		ground.AddComponent<Collider>().size = new Vector3(4, 1, 4);
		ground.transform.position = new Vector3(6, 0, 130);
		floor.GetComponent<ObsticalsSpawnPosition1>().MoveToFloor();
		Assert.Equal(new Vector3(6, 0.5f, 130), floor.position);
	}

	[Fact]
	public void BridgeStandsWholeThenDropsOnePartWhoseLaneFalls()
	{
		Load(1);
		Wait(0.1f);
		var b = Find<GapBridgePosition>();
		b.BridgeOffset01 = -2; b.BridgeOffset02 = 0; b.BridgeOffset03 = 2;
		var parts = new HashSet<int>();
		for (int n = 0; n < 20; n++)
		{
			Reenable(b.gameObject);
			Wait(0.2f);
			Assert.Equal(2 * b.BridgeChoice - 4, b.Bridge.transform.localPosition.x);
			Assert.Equal(0, b.BridgeColapsePart);
			for (int i = 1; i <= 3; i++)
			{
				Assert.True(Part(b, "BridgeBreakNoAnimation", i).activeSelf);
				Assert.False(Part(b, "Trigger", i).activeSelf);
				Assert.False(Part(b, "BridgeBreak", i).GetComponent<Animation>().isPlaying);
			}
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

		// In a tunnel the rock on the chosen side blocks; the deck is 3 wide on a side lane, 1 in the middle.
		b.TunnelBlock = true;
		var blocks = new[] { b.TunnelRockBlockRight, b.TunnelRockBlockMid, b.TunnelRockBlockLeft };
		for (int n = 0; n < 10; n++)
		{
			Reenable(b.gameObject);
			Wait(0.1f);
			for (int i = 0; i < 3; i++) Assert.Equal(i == b.BridgeChoice - 1, blocks[i].activeSelf);
			Assert.Equal(b.BridgeChoice == 2 ? 1f : 3f, b.Bridge.transform.localScale.x);
		}
		b.TunnelWallObstical = true;
		var marks = new[] { b.ObsticalPos01, b.ObsticalPos02, b.ObsticalPos03 };
		for (int i = 0; i < 3; i++) marks[i].transform.position = new Vector3(3 * i - 3, 0, 0);
		Reenable(b.gameObject);
		Assert.Equal(3 * b.BridgeChoice - 6, b.transform.position.x);
	}

	[Fact]
	public void RampMovesToALaneSetsItsLanesAndLaysThirteenReusedCoinsAlongItsPath()
	{
		Load(1);
		Wait(1);
		var ramp = Find<RampsPosition>();
		var lanes = Obj("RampLanes").GetComponent<RoadEventTrigger>();
		int made = EngineHost.AllGameObjects().Count(g => g.name == "Coin(Clone)");
		Assert.Equal(13, made);
		var picks = new HashSet<int>();
		for (int n = 0; n < 10; n++)
		{
			Reenable(ramp.gameObject);
			int pick = ramp.SpawnPick;
			picks.Add(pick);
			Assert.Equal(ramp.RampsPositions.transform.GetChild(pick).position, ramp.transform.position);
			Assert.Equal((pick == 0, pick == 1, pick == 2), (lanes.TwoLanesLeft, lanes.OneLane, lanes.TwoLanesRight));
			Assert.Empty(ActiveCoins(ramp));   // the old row is back in the pool at once
			Wait(0.6f);
			var row = ActiveCoins(ramp);
			Assert.Equal(13, row.Length);
			Assert.Equal(1.5f / iTween.PathLength(ramp.Path), ramp.offset, 5);
			for (int k = 0; k < 13; k++)
			{
				Vector3 at = iTween.PointOnPath(ramp.Path, 0.05f + k * ramp.offset) + new Vector3(0, 0.5f, 0);
				Assert.Contains(row, c => Vector3.Distance(c.transform.position, at) < 0.01f);
			}
		}
		Assert.Equal(3, picks.Count);
		Assert.Equal(made, EngineHost.AllGameObjects().Count(g => g.name == "Coin(Clone)"));
	}

	[Fact]
	public void PooledObstaclesGoBackToTheirPoolAndFixedOnesStay()
	{
		Load(1);
		Wait(0.1f);
		var pool = PoolManager.Pools["Obstacles"];
		var road = Obj("Road23").transform;
		var t = pool.Spawn(Obj("TreeObstacle").transform, new Vector3(0, 0, 200), Quaternion.identity, road);
		var ob = t.GetComponent<ObsticleTrigger>();
		Wait(1.1f);   // it finds its despawn parent
		var points = Obj("RampsPositions");
		ob.StartCoroutine(ob.RandomSpawn(points));
		Wait(0.4f);
		Assert.Equal(new Vector3(0, 0, 200), t.position);
		Wait(0.2f);
		Assert.Equal(points.transform.GetChild(ob.SpawnPick).position, t.position);
		t.gameObject.BroadcastMessage("Unspawn");
		Assert.False(t.gameObject.activeSelf);
		Assert.Same(Obj("DespawnParent").transform, t.parent);
		Assert.Same(t, pool.Spawn(Obj("TreeObstacle").transform, Vector3.zero, Quaternion.identity, road));
		Assert.True(t.gameObject.activeInHierarchy);
		ob.UnspawnObstical();   // a frame later
		Assert.True(t.gameObject.activeSelf);
		Wait(0.05f);
		Assert.False(t.gameObject.activeSelf);

		var tree = Obj("Tree");
		tree.BroadcastMessage("Unspawn");
		Assert.True(tree.activeSelf);
		Assert.Same(road, tree.transform.parent);

		// The fence shows its second part half the time; UnspawnObstical despawns it although it is fixed.
		var fence = Find<RoadObstacle>();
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
		cc.StartCoroutine(cc.SpawnPrefabUnderParent(new Vector3(1, 0, 50), Quaternion.identity, road));
		Assert.Single(road.GetComponentsInChildren<ObsticleTrigger>(), o => o.transform.parent == road && o.transform.position == new Vector3(1, 0, 50));
		NoErrors();
	}

	[Fact]
	public void DogsAndHighwayCarsRollTheirLookOnEachSpawn()
	{
		Load(1);
		Wait(0.1f);
		var dog = Make<ObsticleTrigger>(o =>
		{
			o.Dog = true;
			o.DogMesh = new GameObject("DogMesh");
			o.DogMesh.AddComponent<MeshRenderer>();
		});
		var looks = new int[3];
		var textures = new HashSet<Texture>();
		for (int i = 0; i < 400; i++)
		{
			Reenable(dog.gameObject);
			var shown = new[] { dog.DogMesh, dog.CleanerMesh, dog.WorkerMesh };
			int k = Array.FindIndex(new[] { dog.Dog, dog.Cleaner, dog.Worker }, f => f);
			Assert.Single(shown, g => g.activeSelf);
				Assert.Same(k == 0 ? dog.DogAnimationMesh : shown[k], dog.AnimationMesh);
			if (k == 0) textures.Add(dog.DogMesh.GetComponent<Renderer>().material.mainTexture);
			looks[k]++;
		}
		Assert.InRange(looks[0], 250, 310);   // 70% dog, 15% cleaner, 15% worker (a worker rolls again)
		Assert.All(looks.Skip(1), n => Assert.InRange(n, 40, 80));
		Assert.Equal(new HashSet<Texture> { dog.DogTextures[0], dog.DogTextures[1] }, textures);

		var car = Make<ObsticleTrigger>(o => { o.CarHighWay = true; o.FourCars = true; o.CarPassDistance = 50; o.CarPassTime = 5; });
		var cars = new int[4];
		for (int i = 0; i < 600; i++)
		{
			Reenable(car.gameObject);
			var shown = new[] { car.Car01, car.Car02, car.Car03, car.Car04 };
			int k = Array.FindIndex(shown, g => g.activeSelf);
			Assert.Single(shown, g => g.activeSelf);
			Assert.Equal(k == 3 ? 1 : k + 1, car.CarChoice);
			cars[k]++;
		}
		// Choice 1 is kept 70% of the time and half of that shows the fourth car; the rest go to 2 and 3.
		Assert.All(new[] { cars[0], cars[3] }, n => Assert.InRange(n, 45, 95));
		Assert.All(new[] { cars[1], cars[2] }, n => Assert.InRange(n, 195, 265));
		Wait(0.05f);
		car.AnimalAnimation();
		Wait(1);
		Assert.InRange(car.CarGameObject.transform.localPosition.x, 9, 11);
		car.gameObject.SetActive(false);
		Assert.Equal(0f, car.CarGameObject.transform.localPosition.x);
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
			Sprite(n).CurrentAnim = -1;
			var play = typeof(ShadowSprite).GetMethod(n + "Play");
			play.Invoke(s, play.GetParameters().Length == 0 ? null : new object[] { true });
			foreach (string k in names) Assert.True(Sprite(k).gameObject.activeSelf == (k == n), n + "Play: " + k);
			Assert.Equal(0, Sprite(n).CurrentAnim);
		}
		s.TurnLeftPlay(false);
		Assert.Equal(30f, s.TurnLeft.Framerate);
		s.TurnLeftPlay(true);
		Assert.Equal(105f, s.TurnLeft.Framerate);

		s.PauseSprites();
		Assert.All(names, n => Assert.True(Sprite(n).Paused));
		int frame = s.TurnLeft.CurrentFrame;
		Wait(0.1f);
		Assert.Equal(frame, s.TurnLeft.CurrentFrame);
		s.UnPauseSprites();
		Assert.All(names, n => Assert.False(Sprite(n).Paused));
		Wait(0.05f);
		Assert.NotEqual(frame, s.TurnLeft.CurrentFrame);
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
			Wait(at + 0.2f - now);
			now = at + 0.2f;
			Assert.True(bike.IsPlaying(clip), clip);
		}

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
