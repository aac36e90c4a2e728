// The lab scripts in scene 3, driven by keys, touches and typed calls, and GameObjectPool's rules.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

public class LabTests : GameTest
{
	static readonly int[] FirstRoads = { 15, 16, 19, 21, 22, 28, 29, 31, 32 };

	static GameObject[] Trees() => EngineHost.AllGameObjects().Where(g => g.name == "Tree(Clone)").ToArray();

	[Fact]
	public void KeysQAndWPickRoadsColourTheRiderPoolTreesAndShowBirds()
	{
		Load(3);
		Wait(0.1f);
		var roads = Find<ArrayRoadsTest>();
		var renderer = Obj("ColorRider").GetComponent<Renderer>();
		var pool = Obj("TestPool").transform;
		var birds = Obj("ParticlesBirds");
		var rider = Obj("RiderA").transform;

		// W: a road is picked, the rider turns white; no tree yet, so the required unspawn errs.
		Command("key W");
		int pick = roads.RoadPick;
		Assert.InRange(pick, 0, FirstRoads.Length - 1);
		Assert.Equal(FirstRoads[pick], roads.RoadIndex);
		Assert.All(renderer.materials, m => Assert.Equal(new Color(1, 1, 1, 1), m.GetColor("_Color")));
		Assert.Contains("Error: SendMessage UnspawnObstical has no receiver", Log);
		Assert.False(birds.activeSelf);

		// Q: the picked slot goes, the rider turns half-transparent green, a pooled tree grows under TestPool and the
		// birds appear 5 to the right of and 5 ahead of the rider.
		Command("key Q");
		Assert.Equal(FirstRoads.Where((v, i) => i != pick), roads.RoadsIndexArrayBuiltin);
		Assert.All(renderer.materials, m => Assert.Equal(new Color(0, 1, 0, 0.5f), m.GetColor("_Color")));
		Assert.Equal(1, pool.childCount);
		GameObject tree = pool.GetChild(0).gameObject;
		Assert.True(tree.activeInHierarchy);
		Assert.Equal(pool.position, tree.transform.position);
		Assert.True(birds.activeSelf);
		Assert.Equal(5f, birds.transform.position.x, 3);
		Assert.InRange(birds.transform.position.z - rider.position.z, 4.8f, 5.01f);

		// Q again removes what moved into that slot, and grows a second tree.
		Command("key Q");
		Assert.Equal(FirstRoads.Where((v, i) => i != pick && i != pick + 1), roads.RoadsIndexArrayBuiltin);
		Assert.Equal(2, pool.childCount);

		// W: both trees go back to the pool (one frame later), the rider is white again; the next Q reuses a tree.
		int errors = Log.Split("Error:").Length;
		Command("key W");
		Wait(0.1f);
		Assert.Equal(0, pool.childCount);
		Assert.False(tree.activeSelf);
		Assert.Equal(errors, Log.Split("Error:").Length);
		Assert.All(renderer.materials, m => Assert.Equal(Color.white, m.GetColor("_Color")));
		int before = Trees().Length;
		Command("key Q");
		Assert.Equal(before, Trees().Length);
		Assert.Equal(1, pool.childCount);
		Assert.True(pool.GetChild(0).gameObject.activeInHierarchy);

		// Any road can come up, the last one too.
		Assert.Contains(FirstRoads.Last(), Enumerable.Range(0, 60).Select(i => { Command("key W"); return roads.RoadIndex; }));
	}

	[Fact]
	public void SpaceAndZJumpTheLabJumpersOncePerLanding()
	{
		Load(3);
		Wait(0.5f);
		Transform jumper = Obj("JumpTest").transform, walker = Obj("jumptest3").transform, level = Obj("NoRotation").transform;
		var ball = Obj("FallBall").GetComponent<Rigidbody>();
		var jump = Find<JumpTest>();
		Assert.Equal(0f, walker.position.y);
		Assert.InRange(walker.position.z, 2.3f, 2.6f);   // walks ahead at 5 a second
		Assert.True(ball.transform.position.y < 3 && ball.velocity.y < 0);
		level.rotation = Quaternion.Euler(20, 90, 10);

		// Space: JumpTest's arc peaks at JumpHight with its child kept level, the walker leaves the ground, the ball
		// is flung up.
		Command("key space");
		Wait(0.8f);
		Assert.True(jump.jumping);
		Assert.InRange(jumper.localPosition.y, 2.9f, 3.001f);
		Assert.Equal(0f, level.eulerAngles.x, 2);
		Assert.Equal(0f, level.eulerAngles.z, 2);
		Assert.Equal(90f, level.eulerAngles.y, 1);
		Assert.True(walker.position.y > 2);
		Assert.True(ball.velocity.y > 3000 && ball.transform.position.y > 1000);
		float ballSpeed = ball.velocity.y, arc = jump.JumpValue;

		// Space in the air starts nothing new: the arc goes on, the walker keeps falling, the ball is not lifted again.
		Command("key space");
		Assert.True(jump.JumpValue > arc);
		Assert.True(ball.velocity.y < ballSpeed);
		Wait(1.2f);
		Assert.False(jump.jumping);
		Assert.Equal(0f, jumper.localPosition.y, 3);
		Assert.Equal(0f, walker.position.y);

		// Z: jumptest2's character rises above its drifting player, peaks after 1.5 s and lands back on its height.
		Transform player = Obj("Jump2Player").transform, character = Obj("Jump2Character").transform;
		var j2 = Find<jumptest2>();
		Assert.False(player.GetComponent<Collider>().enabled);
		float playerZ = player.position.z;
		Command("key z");
		Wait(1.5f);
		Assert.True(j2.jumping);
		Assert.InRange(character.position.y - player.position.y, 21f, 22.6f);
		Assert.InRange(player.position.z - playerZ, 7.4f, 7.9f);   // the player drifts at (0, 1, 5) a second
		Wait(1.6f);
		Assert.False(j2.jumping);
		Assert.Equal(player.position.y, character.position.y, 3);
		NoErrors();
	}

	[Fact]
	public void FingerMovesDragTheTrailAndATapIsLogged()
	{
		Load(3);
		Wait(0.1f);
		var fg = Find<FingerGestureTest>();
		Command("touch 400 240 600 240");
		Assert.Contains("Finger0 started moving at (600.0, 240.0)", Log);
		Assert.Contains("Finger0 stopped moving at (600.0, 240.0)", Log);
		Assert.Equal(new Vector2(400, 240), fg.FingerStartPos);
		Assert.Equal(new Vector2(600, 240), fg.FingerEndPos);
		// The trail sits under the finger at its own depth (10 in front of the camera at (0, 2, -10)).
		Vector3 trail = fg.DragTrail.transform.position;
		Assert.Equal(200 * Mathf.Tan(30 * Mathf.Deg2Rad) / 240 * 10, trail.x, 3);
		Assert.Equal(2f, trail.y, 3);
		Assert.Equal(0f, trail.z, 3);
		Assert.DoesNotContain("Tap @", Log);

		Command("touch 100 100");
		Assert.Contains("Tap @ (100.0, 100.0) on ", Log);
		Assert.Equal(fg.FingerStartPos, fg.FingerEndPos);
		Assert.Equal(trail, fg.DragTrail.transform.position);
		NoErrors();
	}

	[Fact]
	public void IncriptSaveStoresAHashThatMatchesOnlyUntamperedNumbers()
	{
		Load(3);
		var inc = Find<IncriptTest>();
		Command("call IncriptTest IncriptTest.Save");
		Assert.Equal(1200, PlayerPrefs.GetInt("MyHighscore"));
		Assert.Equal(30, PlayerPrefs.GetInt("MyMoney"));
		string stored = PlayerPrefs.GetString("MyStuff");
		Assert.Matches("^[0-9a-f]{64}$", stored);
		Wait(1.1f);
		Assert.Equal(stored, inc.loadedString);
		Assert.Equal(stored, inc.hashedString);

		// Money edited in the save before the load: the recomputed hash no longer matches the stored one.
		Command("call IncriptTest IncriptTest.Save");
		PlayerPrefs.SetInt("MyMoney", 9999);
		Wait(1.1f);
		Assert.Equal(9999, inc.moneytest);
		Assert.Equal(stored, inc.loadedString);
		Assert.NotEqual(inc.loadedString, inc.hashedString);
		NoErrors();
	}

	[Fact]
	public void PathMoversWalkTheirPathsAndTheTestRiderEasesStopsAndRestarts()
	{
		Load(3);
		Wait(1f);
		// SWpathmover: its path registered under a run-time name, the rider walking it at the mover's speed.
		var moverA = Obj("RiderA").GetComponent<hoMove>();
		Assert.StartsWith("RuntimePath@", Obj("Waypoint0").transform.parent.name);
		Assert.Same(WaypointManager.Paths[moverA.pathContainer.name], moverA.pathContainer);
		Assert.InRange(moverA.transform.position.z, 4.8f, 5.01f);   // 5 a second
		Assert.Equal(0f, moverA.transform.position.x);

		// SWpathmoverTest: the speed eases from 0.01 to StartSpeed over two seconds.
		var swt = Find<SWpathmoverTest>();
		Transform riderB = swt.PlayerMover.transform;
		Assert.StartsWith("PathB@", swt.path.name);
		Assert.InRange(swt.Speed, 2.4f, 2.6f);
		Assert.True(swt.SetSpeed);
		Wait(1.1f);
		Assert.False(swt.SetSpeed);
		Assert.Equal(5f, swt.PlayerHoMove.speed);
		Assert.Equal(5f, riderB.position.x);

		// Disqualified: the rider halts for two seconds, then starts again from a crawl.
		swt.Disqulfied = true;
		Wait(0.1f);
		float z = riderB.position.z;
		Wait(1.8f);
		Assert.Equal(z, riderB.position.z);
		Assert.True(swt.GameOverTrue);
		Wait(0.2f);
		Assert.False(swt.Disqulfied);
		Assert.True(swt.OnPath && swt.SetSpeed);
		Assert.True(swt.Speed < 0.5f);
		Wait(2.1f);
		Assert.Equal(5f, swt.Speed);
		Assert.NotEqual(z, riderB.position.z);
		NoErrors();
	}

	[Fact]
	public void SpawnersPlaceTreesAndTheArrowFallsNoseFirst()
	{
		Load(3);
		Transform spawnTest = Obj("SpawnTest").transform;
		Wait(0.1f);
		// testArray places one or two trees at the points of its first row at once, the next rows a second apart.
		Assert.InRange(Trees().Count(t => t.transform.position.z == 40), 1, 2);
		Assert.DoesNotContain(Trees(), t => t.transform.position.z > 40);

		// SpawnTest asks the central controller for a tree under itself after two seconds.
		Wait(1.8f);
		Assert.Equal(0, spawnTest.childCount);
		Wait(0.2f);
		Assert.Equal(1, spawnTest.childCount);
		GameObject spawned = spawnTest.GetChild(0).gameObject;
		Assert.True(spawned.activeInHierarchy);
		Assert.Equal(spawnTest.position, spawned.transform.position);

		Wait(1.2f);
		foreach (int row in new[] { 40, 50, 60, 70 })
		{
			var inRow = Trees().Where(t => t.transform.position.z == row).ToArray();
			Assert.InRange(inRow.Length, 1, 2);
			Assert.All(inRow, t => Assert.Contains(t.transform.position.x, new[] { -2f, 0f, 2f }));
			Assert.Equal(inRow.Length, inRow.Select(t => t.transform.position.x).Distinct().Count());
		}
		// A row of two points after a row of three: the second tree still takes one of the two.
		UnityEngine.Object.Destroy(Obj("Positions04").transform.GetChild(2).gameObject);
		for (int i = 0; i < 30; i++)
			foreach (string row in new[] { "Positions01", "Positions04" }) { Command("call testArray testArray.SpawnFromPointsPosition " + row); Wait(0.05f); }
		NoErrors();
		// invok schedules the coroutine method by name, which then never runs as a coroutine: nothing more spawns.
		int trees = Trees().Length;
		Command("call testArray testArray.invok");
		Wait(3f);
		Assert.Equal(trees, Trees().Length);

		// The arrow: gravity a second against quadratic drag, it nears sqrt(9.81 / 0.01) = 31.3 a second, pointing down.
		var arrow = Find<arrowmotion>();
		Assert.InRange(arrow.velocity.magnitude, 30.5f, 31.33f);
		Assert.True(arrow.transform.forward.y < -0.99f);
		Assert.InRange(arrow.transform.position.z, 40f, 50f);

		// The central controller's tutorial triggers hide and show.
		var cc = Find<CentralController>();
		cc.BroadcastTutorialOff();
		Assert.All(cc.TutorialTriggers, t => Assert.False(t.activeSelf));
		cc.BroadcastTutorialOn();
		Assert.All(cc.TutorialTriggers, t => Assert.True(t.activeSelf));
		NoErrors();
	}

	sealed class Init : Boo.Lang.ICallable
	{
		public int Calls;
		public object Call(object[] args) { Calls++; ((GameObject)args[0]).name = "Crate" + Calls; return null; }
	}

	[Fact]
	public void GameObjectPoolReusesReturnedInstancesAndRefusesASecondReturn()
	{
		Load(3);
		var pool = new GameObjectPool(Obj("Tree"), 0, null, true);
		GameObject a = pool.Spawn(new Vector3(1, 0, 0), Quaternion.identity, true);
		GameObject b = pool.Spawn(new Vector3(2, 0, 0), Quaternion.identity, true);
		Assert.NotSame(a, b);
		Assert.Equal(2, pool.GetActiveCount());

		Assert.True(pool.Unspawn(a));
		Assert.False(a.activeSelf);
		Assert.False(pool.Unspawn(a));   // refused: a is handed out once only
		Assert.Equal(1, pool.GetAvailableCount());
		Assert.Equal(1, pool.GetActiveCount());
		GameObject again = pool.Spawn(new Vector3(0, 0, 9), Quaternion.Euler(0, 90, 0), true);
		Assert.Same(a, again);
		Assert.True(a.activeSelf);
		Assert.Equal(new Vector3(0, 0, 9), a.transform.position);
		Assert.Equal(90f, a.transform.eulerAngles.y, 2);
		GameObject c = pool.Spawn(Vector3.zero, Quaternion.identity, true);
		Assert.NotSame(a, c);
		Assert.NotSame(b, c);
		Assert.True(pool.Unspawn(a));     // out again, so its return is taken

		// UnspawnAll returns the active ones only; the one already back is not pushed twice.
		pool.UnspawnAll();
		Assert.Equal(0, pool.GetActiveCount());
		Assert.Equal(3, pool.GetAvailableCount());

		// An inactive prefab: without an initialization function a new instance stays inactive even when FromCC;
		// with one, it runs once per new instance and FromCC activates it; prepopulated instances wait inactive.
		var crate = new GameObject("Crate");
		crate.SetActive(false);
		Assert.False(new GameObjectPool(crate, 0, null, true).Spawn(Vector3.zero, Quaternion.identity, true).activeSelf);
		var init = new Init();
		var made = new GameObjectPool(crate, 2, init, true);
		made.PrePopulate(2);
		Assert.Equal(2, init.Calls);
		Assert.Equal(2, made.GetAvailableCount());
		Assert.Equal(0, made.GetActiveCount());
		GameObject first = made.Spawn(Vector3.one, Quaternion.identity, true);
		Assert.Equal("Crate2", first.name);
		Assert.True(first.activeSelf);
		made.Spawn(Vector3.one, Quaternion.identity, true);
		GameObject fresh = made.Spawn(Vector3.one, Quaternion.identity, true);
		Assert.Equal(3, init.Calls);
		Assert.Equal("Crate3", fresh.name);
		Assert.True(fresh.activeSelf);
		Assert.False(made.Spawn(Vector3.one, Quaternion.identity, false).activeSelf);
	}
}
