// Scene 2, the camera kit: DynamicCamera, TargetToggle and TrackingToggle, the small behaviours and hotweenTest.
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Mode = DynamicCamera.CameraMode;

/// <summary>
/// Each test loads scene 2, drives the host frame by frame through Step, Wait and typed Command
/// lines, then checks transforms and the shared Log text for the expected messages.
/// </summary>
public class CameraKitTests : GameTest
{
	/// <summary>
	/// Each of the lookups below calls Find again on every access, so a test reads whatever
	/// component the loaded scene holds at that moment.
	/// </summary>
	static Transform T(string name) => Obj(name).transform;
	static DynamicCamera Dyn => Find<DynamicCamera>();
	static TargetToggle Targets => Find<TargetToggle>();
	static TrackingToggle Tracking => Find<TrackingToggle>();

	/// <summary>
	/// Passes when the two points lie closer than tol (1e-3 by default); the message prints four
	/// decimals because the stub's Vector3.ToString shows only one.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual, float tol = 1e-3f) =>
		Assert.True((expected - actual).magnitude < tol, $"expected ({expected.x:F4}, {expected.y:F4}, {expected.z:F4}) got ({actual.x:F4}, {actual.y:F4}, {actual.z:F4})");

	/// <summary>
	/// One host frame per pass; the expectations below take a frame as 0.02 s, e.g. 50 frames per
	/// second of Wait.
	/// </summary>
	static void Step(int frames = 1) { for (int i = 0; i < frames; i++) EngineHost.Step(); }

	/// <summary>A typed call on the camera's components.</summary>
	static void Cam(string call) => Command("call \"Main Camera\" " + call);

	/// <summary>Scene 2 with both toggles off and the camera on the Tower, turned to face +x; it moves and turns at once.</summary>
	static DynamicCamera OnTower()
	{
		// Both toggles are switched off because an active TargetToggle puts its own current target
		// back on the camera the next frame, which would undo the SetPrimaryTarget below.
		Load(2);
		Targets.isActive = false;
		Tracking.isActive = false;
		// Facing +x makes the Tower's forward, right and up differ from the world axes, so a mode
		// that mixes local and world directions lands in the wrong place.
		T("Tower").rotation = Quaternion.Euler(0, 90, 0);
		var dyn = Dyn;
		dyn.SetPrimaryTarget(T("Tower"));
		dyn.SetCameraApproach(DynamicCamera.MoveMode.Instant);
		dyn.SetRotationMode(DynamicCamera.RotationMode.Instant);
		return dyn;
	}

	// ---------- DynamicCamera ----------

	[Fact]
	public void CameraSettlesBehindTheMoverAndLooksAtIt()
	{
		Load(2);
		Command("wait 9.9");        // the mover's closed path ends at 8 s; it rests until 10 s
		Transform cam = T("Main Camera"), mover = T("Mover");
		Near(Vector3.zero, mover.position);
		float d = Vector3.Distance(cam.position, mover.position);
		Assert.InRange(d, 7.5f, 15f);
		// Ideal distance 10 along the mover's back; the band 7.5..15 above is 10 - 2.5 .. 10 + 5,
		// the defaults the setter test reads back.
		Assert.True(Vector3.Distance(cam.position, mover.position - 10 * mover.forward) < 1f, "camera not behind the mover: " + cam.position);
		Assert.True(Vector3.Angle(cam.forward, mover.position - cam.position) < 12f);
		NoErrors();
		Assert.DoesNotContain("Warning", Log);
	}

	[Fact]
	public void CameraWithoutTargetWaitsAndStopsWhenTargetIsCleared()
	{
		Load(2);
		Targets.isActive = false;
		Tracking.isActive = false;
		var dyn = Dyn;
		Transform cam = T("Main Camera");
		// Written to the field directly, bypassing SetPrimaryTarget, so the "No target" message
		// must come from the per-frame update.
		dyn.mainTarget = null;
		Wait(0.5f);
		Assert.Contains("No target is set for the camera to follow", Log);
		// With no target the camera is expected to stay on its starting point (0, 5, -10).
		Near(new Vector3(0, 5, -10), cam.position);

		dyn.SetPrimaryTarget(T("Tower"));
		Wait(0.5f);
		Assert.True((cam.position - new Vector3(0, 5, -10)).magnitude > 0.5f);

		// Clearing through the setter must log and freeze the camera where it stands rather than
		// return it to the start.
		dyn.SetPrimaryTarget(null);
		Assert.Contains("Setting main target to null", Log);
		Vector3 held = cam.position;
		Wait(0.5f);
		Near(held, cam.position);
		NoErrors();
	}

	[Fact]
	public void EachModePlacesTheCameraAndAimsIt()
	{
		var dyn = OnTower();
		Transform cam = T("Main Camera"), tower = T("Tower");
		Vector3 f = tower.forward, r = tower.right, u = tower.up, at = tower.position;
		Vector3 manual = new Vector3(0, 1, 1).normalized;
		// Sent as a typed command so the "0,1,1" text is parsed; the expected direction is that
		// vector normalized, about (0, 0.707, 0.707).
		Cam("DynamicCamera.SetManualAngle 0,1,1");
		// Camera offset from the target (unit) with the target in frame; out of frame the camera sits opposite and
		// looks along the offset instead of at the target.
		var cases = new (Mode mode, Vector3 offset)[] {
			(Mode.Forward, -f), (Mode.Back, f), (Mode.Right, -r), (Mode.Left, r), (Mode.Up, -u), (Mode.Down, u),
			(Mode.Overhead, -(f - u).normalized), (Mode.Beneath, -(f + u).normalized),
			(Mode.ManualAbsolute, -manual), (Mode.ManualRelative, -(Quaternion.Euler(0, 90, 0) * manual)) };
		// Example with f = (1, 0, 0): Mode.Back has offset f, so in frame the camera sits at at +
		// (10, 0, 0) looking -x, and out of frame at at - (10, 0, 0), still looking -x.
		foreach (var (mode, offset) in cases)
		{
			dyn.SetCameraMode(mode);
			dyn.SetTargetInFrame(true);
			Step();
			Near(at + 10 * offset, cam.position);
			Near((at - cam.position).normalized, cam.forward);
			dyn.SetTargetInFrame(false);
			Step();
			Near(at - 10 * offset, cam.position);
			Near(-offset, cam.forward);
			// The mode must survive both frames: none of these modes may fall back to Forward.
			Assert.Equal(mode, dyn.GetCameraMode());
		}
		// Target-in-frame is still false from the last loop pass, so the out-of-frame formula at -
		// 10 * offset becomes at + 10 * (rotation * manual).
		tower.rotation = Quaternion.Euler(30, 90, 45);     // ManualRelative with roll and pitch too
		dyn.SetCameraMode(Mode.ManualRelative);
		Step();
		Near(at + 10 * (tower.rotation * manual), cam.position);     // still out of frame
		NoErrors();
	}

	[Fact]
	public void TrackingAndVelocityModesNeedAValidSecondTargetOrFallBackToForward()
	{
		var dyn = OnTower();
		Transform cam = T("Main Camera"), tower = T("Tower"), mill = T("Windmill");
		(Transform tracking, string warning)[] bad = {
			(null, "Tracking Target must be set"), (tower, "can not be set to the same transform"), (cam, "can not be this DynamicCamera") };
		// Each bad tracking target (none, the main target itself, the camera itself) must log its
		// warning and drop the mode to Forward, which is why the mode is set again at the top of
		// every pass.
		foreach (var (tracking, warning) in bad)
		{
			dyn.SetCameraMode(Mode.TargetTracking);
			// Set on the field rather than through SetTrackingTarget, so the check has to happen
			// during the frame.
			dyn.modeSettings.trackingTarget = tracking;
			Step();
			Assert.Equal(Mode.Forward, dyn.GetCameraMode());
			Assert.Contains(warning, Log);
		}

		dyn.SetCameraMode(Mode.TargetTracking);
		dyn.SetTrackingTarget(mill);
		Step();
		// In frame the camera stands on the far side of the Tower from the Windmill, with both
		// ahead; out of frame it moves to the Windmill's side and looks toward the Windmill.
		Vector3 away = (mill.position - tower.position).normalized;
		Near(tower.position - 10 * away, cam.position);
		dyn.SetTargetInFrame(false);
		Step();
		Near(tower.position + 10 * away, cam.position);
		Near((mill.position - cam.position).normalized, cam.forward);

		dyn.SetCameraMode(Mode.VelocityTracking);     // the Tower has no Rigidbody
		Step();
		Assert.Equal(Mode.Forward, dyn.GetCameraMode());
		Assert.Contains("Main Target has no rigidbody", Log);

		Transform ball = T("Ball");
		// The velocity is set before the Ball becomes the target, so the first VelocityTracking
		// frame already sees it.
		ball.GetComponent<Rigidbody>().velocity = new Vector3(3, 0, 0);
		dyn.SetPrimaryTarget(ball);
		dyn.SetCameraMode(Mode.VelocityTracking);
		Step();
		// The expected direction sums the Ball's forward unit vector and its velocity (3, 0, 0),
		// so here velocity counts three times as much as facing.
		Vector3 along = (ball.forward + new Vector3(3, 0, 0)).normalized;
		// Target-in-frame is still false from earlier, so the camera is first expected ahead of
		// the Ball, looking along the motion.
		Near(ball.position + 10 * along, cam.position);
		Near(along, cam.forward);
		dyn.SetTargetInFrame(true);
		Step();
		Near(ball.position - 10 * along, cam.position);
		Near((ball.position - cam.position).normalized, cam.forward);
		NoErrors();
	}

	[Fact]
	public void InspectorValuesAreBoundedAndTheCameraKeptInItsDistanceBand()
	{
		var dyn = OnTower();
		Transform cam = T("Main Camera"), tower = T("Tower");
		Vector3 at = tower.position, f = tower.forward;
		var ms = dyn.movementSettings;
		// Negative values go straight into the settings fields; the next frame must clamp all four
		// to 0 and log one warning each.
		ms.moveSpeed = -1; ms.idealDistance = -3; ms.upperDerivation = -1; ms.lowerDerivation = -1;
		Step();
		Assert.Equal(new[] { 0f, 0f, 0f, 0f }, new[] { ms.moveSpeed, ms.idealDistance, ms.upperDerivation, ms.lowerDerivation });
		foreach (var w in new[] { "movement speed below zero", "idealDistance of less than zero", "Upper derivation is negative", "Lower derivation is negative" })
			Assert.Contains(w, Log);
		// Distance 0: the camera sits on the target and looks the mode's way (Forward: the target's forward).
		Near(at, cam.position);
		Near(f, cam.forward);

		// Lower derivation 6 exceeds ideal 4 and is expected to be cut to 4, giving minimum 4 - 4
		// = 0 and maximum 4 + 2 = 6; the camera then sits 4 back along the Tower's forward.
		ms.idealDistance = 4; ms.lowerDerivation = 6; ms.upperDerivation = 2;
		Step();
		Assert.Equal(4f, ms.lowerDerivation);
		Assert.Equal(0f, ms.minimumDistance);
		Assert.Equal(6f, ms.maximumDistance);
		Assert.Contains("Lower derivation larger than ideal distance", Log);
		Near(at - 4 * f, cam.position);

		// Linear at speed 0 never moves the camera itself: only the band (10 - 2.5 .. 10 + 5) does.
		dyn.SetIdealDistance(10); dyn.SetUpperDerivation(5); dyn.SetLowerDerivation(2.5f);
		dyn.SetCameraApproach(DynamicCamera.MoveMode.Linear);
		dyn.SetMovementSpeed(0);
		var moves = new (Vector3 from, Vector3 to)[] {
			(new Vector3(0, 3, 0), new Vector3(0, 7.5f, 0)), (new Vector3(0, 0, -40), new Vector3(0, 0, -15)),
			(new Vector3(0, 12, 0), new Vector3(0, 12, 0)) };
		// Worked cases for the band 7.5..15: 3 above the target is pushed out to 7.5 on the same
		// line, 40 behind is pulled in to 15, and 12 above lies inside the band and stays put.
		foreach (var (from, to) in moves)
		{
			cam.position = at + from;
			Step();
			Near(at + to, cam.position);
		}
	}

	[Fact]
	public void ApproachAndRotationModesEaseByTheirSpeeds()
	{
		var dyn = OnTower();
		Transform cam = T("Main Camera"), tower = T("Tower");
		Vector3 ideal = tower.position - 10 * tower.forward;
		// Facing +z while the Tower lies along +x from the ideal point, so the camera needs a
		// quarter turn; at rotation speed 0 it must not turn at all.
		cam.rotation = Quaternion.identity;
		dyn.SetRotationMode(DynamicCamera.RotationMode.Interpolated);
		dyn.SetRotationSpeed(0);
		Step();
		Near(ideal, cam.position);
		Near(Vector3.forward, cam.forward);
		dyn.SetRotationSpeed(25);     // 25 x 0.02 s: half of the quarter turn to face the tower
		Step();
		// Half of the 90° turn from +z to +x, i.e. 45°, gives (1, 0, 1) normalized.
		Near(new Vector3(1, 0, 1).normalized, cam.forward);

		// 6 straight above the ideal point; Linear at speed 25 for one 0.02 s frame covers half,
		// so the midpoint is expected.
		Vector3 start = ideal + new Vector3(0, 6, 0);
		cam.position = start;
		dyn.SetCameraApproach(DynamicCamera.MoveMode.Linear);
		dyn.SetMovementSpeed(25);
		Step();
		Near((start + ideal) / 2, cam.position);

		cam.position = start;
		dyn.SetCameraApproach(DynamicCamera.MoveMode.Angular);     // slerp about the tower
		Step();
		Vector3 a = start - tower.position, b = ideal - tower.position;
		// Halfway slerp: the direction bisects the two unit offsets and the length is the mean of
		// |a| = √136 ≈ 11.66 and |b| = 10, about 10.83.
		Near(tower.position + (a.normalized + b.normalized).normalized * (a.magnitude + b.magnitude) / 2, cam.position);
	}

	[Fact]
	public void SettersRefuseOutOfRangeValuesAndConvertDistances()
	{
		Load(2);
		var dyn = Dyn;
		dyn.SetIdealDistance(-1);
		dyn.SetUpperDerivation(-1);
		dyn.SetLowerDerivation(-1);
		// 11 exceeds the ideal distance 10, so this value is refused too, with its own message.
		dyn.SetLowerDerivation(11);
		dyn.SetMovementSpeed(-1);
		dyn.SetRotationSpeed(-1);
		dyn.SetManualAngle(Vector3.zero);
		// Every call above is expected to be refused, leaving the defaults 10, 5, 2.5, 1, 1 and a
		// forward manual angle.
		Assert.Equal(new[] { 10f, 5f, 2.5f, 1f, 1f }, new[] { dyn.GetIdealDistance(), dyn.GetUpperDerivation(), dyn.GetLowerDerivation(), dyn.GetMovementSpeed(), dyn.GetRotationSpeed() });
		Assert.Equal(Vector3.forward, dyn.GetManualAngle());
		Assert.Contains("lower derivation greater than ideal distance", Log);
		dyn.SetManualAngle(new Vector3(0, 3, 4));
		// (0, 3, 4) has length 5, so the stored angle is the unit vector (0, 0.6, 0.8).
		Near(new Vector3(0, 0.6f, 0.8f), dyn.GetManualAngle());

		// Minimum distance is stored as ideal minus lower derivation: 7 gives 10 - 7 = 3; -1 is
		// clamped to 0, giving 10; 12 is clamped to the ideal 10, giving 0.
		dyn.SetMinimumDistance(7);
		Assert.Equal(3f, dyn.GetLowerDerivation());
		dyn.SetMinimumDistance(-1);
		Assert.Equal(10f, dyn.GetLowerDerivation());
		Assert.Equal(0f, dyn.GetMinimumDistance());
		dyn.SetMinimumDistance(12);
		Assert.Equal(0f, dyn.GetLowerDerivation());
		Assert.Equal(10f, dyn.GetMinimumDistance());
		// Maximum works the same way upward: 15 gives 15 - 10 = 5, while 8 is below the ideal and
		// is raised to 10, giving 0.
		dyn.SetMaximumDistance(15);
		Assert.Equal(5f, dyn.GetUpperDerivation());
		dyn.SetMaximumDistance(8);
		Assert.Equal(0f, dyn.GetUpperDerivation());
		Assert.Equal(10f, dyn.GetMaximumDistance());
	}

	// ---------- TargetToggle and TrackingToggle ----------

	[Fact]
	public void KeysSwitchTheCameraTargetAndTrackingTarget()
	{
		Load(2);
		Command("wait 0.5");
		Command("key Tab");
		// Half a second in, one Tab moves the primary target from the Mover to the Ball, and one R
		// sets the tracking target to the Tower.
		Assert.Same(T("Ball"), Dyn.GetPrimaryTarget());
		Command("key R");
		Assert.Same(T("Tower"), Dyn.GetTrackingTarget());
		Command("wait 3");
		Transform cam = T("Main Camera"), ball = T("Ball");
		Assert.InRange(Vector3.Distance(cam.position, ball.position), 7.5f, 15f);
		Assert.True(Vector3.Angle(cam.forward, ball.position - cam.position) < 20f);
		NoErrors();
	}

	[Fact]
	public void TogglesWrapBothWaysAndOwnTheCameraWhileActive()
	{
		Load(2);
		Step();
		var dyn = Dyn;
		Transform mover = T("Mover"), ball = T("Ball"), tower = T("Tower"), mill = T("Windmill");
		// Three Tabs run Ball, Tower, then wrap to Mover; Shift+Tab steps back to Tower, and the
		// tracking target must stay untouched.
		foreach (var expected in new[] { ball, tower, mover })
		{
			Command("key Tab");
			Assert.Same(expected, dyn.GetPrimaryTarget());
		}
		Command("key LeftShift+Tab");
		Assert.Same(tower, dyn.GetPrimaryTarget());
		Assert.Same(ball, dyn.GetTrackingTarget());

		foreach (var expected in new[] { tower, mover, ball })
		{
			Command("key R");
			Assert.Same(expected, dyn.GetTrackingTarget());
		}
		Command("key LeftShift+R");
		Assert.Same(mover, dyn.GetTrackingTarget());
		Assert.Same(tower, dyn.GetPrimaryTarget());

		// While TargetToggle is active it puts its current target back on the camera the next
		// frame; once switched off, Tab no longer changes anything.
		dyn.SetPrimaryTarget(mill);
		Step();
		Assert.Same(tower, dyn.GetPrimaryTarget());
		Targets.isActive = false;
		dyn.SetPrimaryTarget(mill);
		Command("key Tab");
		Assert.Same(mill, dyn.GetPrimaryTarget());

		// The forced mode is applied on the next frame, and a switched-off TrackingToggle ignores
		// R.
		Tracking.forceTrackingMode = true;
		Step();
		Assert.Equal(Mode.TargetTracking, dyn.GetCameraMode());
		Tracking.isActive = false;
		Command("key R");
		Assert.Same(mover, dyn.GetTrackingTarget());
	}

	[Fact]
	public void RemovingAndJumpingKeepTheIndexOnTheRightEntry()
	{
		Load(2);
		Step();
		var toggle = Targets;
		Transform mover = T("Mover"), ball = T("Ball"), tower = T("Tower"), mill = T("Windmill");

		Cam("TargetToggle.RemoveTarget Mover");         // the current one at index 0: steps back to the last
		Assert.Same(tower, toggle.CurrentTarget());
		// A null add is expected to be ignored: the count after adding the Mover is 3, not 4.
		toggle.AddTarget(null);
		Cam("TargetToggle.AddTarget Mover");            // [ball, tower, mover]
		Assert.Equal(3, toggle.TargetCount());
		Cam("TargetToggle.JumpToTarget Mover");
		toggle.RemoveTarget(ball);                      // before the current one
		Assert.Same(mover, toggle.CurrentTarget());
		Assert.True(toggle.JumpToTarget(tower));
		toggle.RemoveTarget(mover);                     // after it
		Assert.Same(tower, toggle.CurrentTarget());
		Step();
		// Removing an entry that is not in the list only logs, and JumpToTarget returns false for
		// an absent entry or null.
		toggle.RemoveTarget(mill);
		Assert.Contains("Can not remove element that is not in list", Log);
		Assert.False(toggle.JumpToTarget(mill));
		Assert.False(toggle.JumpToTarget(null));
		toggle.RemoveTarget(tower);
		Assert.Null(toggle.CurrentTarget());
		// Next and Previous on the emptied list must not throw; NoErrors at the end checks this.
		toggle.NextTarget();
		toggle.PreviousTarget();
		Assert.False(toggle.JumpToTarget(tower));
		Assert.Contains("Can not jump to element in an empty list", Log);
		Step();
		Assert.Same(tower, Dyn.GetPrimaryTarget());     // an empty list leaves the camera's target alone

		var tracking = Tracking;                        // [ball, tower, mover], ball current
		// The Ball is current at index 0, so removing it steps back to the last entry, the Mover,
		// as the camera shows after one frame.
		tracking.RemoveTrackingTarget(ball);
		Step();
		Assert.Same(mover, Dyn.GetTrackingTarget());
		Cam("TrackingToggle.AddTrackingTarget Ball");   // [tower, mover, ball]
		tracking.AddTrackingTarget(null);
		Assert.Contains("Can not add null entry to the tracking list", Log);
		Cam("TrackingToggle.JumpToTarget Ball");
		// Removing the Tower, which lies before the current Ball, must shift the index so the Ball
		// stays current.
		Cam("TrackingToggle.RemoveTrackingTarget Tower");
		Step();
		Assert.Same(ball, Dyn.GetTrackingTarget());
		Assert.Equal(2, tracking.TargetCount());
		NoErrors();
	}

	[Fact]
	public void DestroyedTargetsAreSkippedAndDropped()
	{
		Load(2);
		// With this null inserted the count still reads 3.
		Targets.targets.Insert(1, null);                // an emptied inspector slot
		Tracking.trackingTargets.Add(null);
		Step();
		Assert.Equal(3, Targets.TargetCount());
		Assert.Equal(3, Tracking.TargetCount());
		Command("key Tab");                             // both toggles now on the Ball
		// Destroyed at once, so the next frame meets a destroyed target on both toggles, logs it
		// and moves both camera targets on to the Tower.
		Object.DestroyImmediate(Obj("Ball"));
		Step();
		Transform tower = T("Tower");
		Assert.Contains("Unexpected null encountered", Log);
		Assert.Same(tower, Dyn.GetPrimaryTarget());
		Assert.Same(tower, Dyn.GetTrackingTarget());

		Targets.NextTarget();
		Targets.NextTarget();                           // lands on the destroyed Ball: dropped, on to the Tower
		Assert.Contains("Discoved and removed null in target list", Log);
		Assert.Same(tower, Targets.CurrentTarget());
		// Only the Mover and the Tower remain.
		Assert.Equal(2, Targets.TargetCount());

		var loose = new GameObject("Loose");           // the toggles need the camera beside them
		loose.AddComponent<TargetToggle>().targets = new List<Transform> { tower };
		loose.AddComponent<TrackingToggle>().trackingTargets = new List<Transform> { tower };
		Command("key Tab");
		Assert.Contains("TargetToggle must be attached to a DynamicCamera", Log);
		Assert.Contains("TrackingToggle must be attached to a DynamicCamera", Log);
		NoErrors();
	}

	// ---------- the small behaviours ----------

	[Fact]
	public void BehavioursFollowLookTurnAndScroll()
	{
		Load(2);
		Command("wait 1");
		Transform mover = T("Mover"), cam = T("Main Camera"), sign = T("Sign"), board = T("Billboard"), ball = T("Ball");
		// About 1 along z after one second; the Follower at z = -9 is then 10 behind it.
		Assert.Equal(1f, ball.position.z, 3);     // the follower keeps 10 behind the rolling ball
		Near(new Vector3(0, 0, -9), T("Follower").position);
		Assert.True(Vector3.Angle(mover.position - sign.position, sign.forward) < 3f);
		Vector3 flat = cam.position - board.position;
		flat.y = 0;
		// Compared with y zeroed, so the Billboard only turns about the vertical axis.
		Near(flat.normalized, board.forward);     // turned in Update, where Camera.current is null
		Near(Vector3.right, T("Windmill").forward);
		Command("get River Renderer.materials");
		// The stub's Vector2 prints one decimal, hence offset "(0.5, 0.0)" after 50 frames at 0.01
		// each.
		Assert.Contains("[RiverTop (color RGBA(1.000, 1.000, 1.000, 1.000), texture null, offset (0.5, 0.0)), RiverBottom", Log);
		NoErrors();
	}

	[Fact]
	public void FollowerKeepsOnlyDepthAndWaitsForATarget()
	{
		Load(2);
		var target = new GameObject("Target");
		target.transform.position = new Vector3(3, 4, 25);
		var follower = Obj("Follower").GetComponent<FollowerObject>();
		follower.followTarget = target.transform;
		follower.lockZ = true;
		Step();
		// The target stands at (3, 4, 25); with lockZ the Follower is expected to take only depth,
		// landing 10 behind at z = 15 while x and y stay 0.
		Near(new Vector3(0, 0, 15), follower.transform.position);

		var lone = new GameObject("Lone");
		lone.transform.position = new Vector3(1, 2, 3);
		lone.AddComponent<FollowerObject>();
		Step(5);
		// A Follower with no target is expected to log and stay where it was placed for all five
		// frames.
		Assert.Contains("Can not follow a null target", Log);
		Near(new Vector3(1, 2, 3), lone.transform.position);
	}

	[Fact]
	public void LookersIdleWithoutTargetOrCameraAndScrollRunsOnWhileHidden()
	{
		Load(2);
		Transform sign = T("Sign"), board = T("Billboard");
		sign.GetComponent<LookAtBehaviour>().Target = null;
		// Untagged, the camera can no longer be found by its tag, leaving the Billboard nothing to
		// face; both lookers must keep their starting +z forward.
		Obj("Main Camera").tag = "Untagged";
		Wait(0.8f);
		Near(Vector3.forward, sign.forward);
		Near(Vector3.forward, board.forward);

		var river = Obj("River").GetComponent<Renderer>();
		var scroll = river.GetComponent<ScrollBehaviour>();
		Wait(0.2f);                     // 50 frames in all: 0.5 of the texture
		river.enabled = false;
		Wait(1);
		// While hidden the offset keeps growing but is not written: the material holds 0.5, and
		// one visible frame later shows 101 frames × 0.01 = 1.01.
		Assert.Equal(0.5f, river.materials[0].GetTextureOffset("_MainTex").x, 3);
		river.enabled = true;
		Step();
		Assert.Equal(1.01f, river.materials[0].GetTextureOffset("_MainTex").x, 3);
		scroll.materialIndex = 1;
		Wait(1);
		Assert.Equal(1.01f, river.materials[0].GetTextureOffset("_MainTex").x, 3);
		// After switching to material 1, material 0 keeps 1.01 and material 1 gets the running
		// total of 151 frames, 1.51.
		Assert.Equal(1.51f, river.materials[1].GetTextureOffset("_MainTex").x, 3);
		NoErrors();
	}

	// ---------- hotweenTest ----------

	[Fact]
	public void MoverRidesTheClosedPathThenTheThreePointPathItSendsItself()
	{
		Load(2);
		var mover = T("Mover");
		var test = mover.GetComponent<hotweenTest>();
		float maxY = float.MinValue, minX = float.MaxValue, turned = 0;
		Vector3 last = mover.position;
		// Samples every frame until just before 8 s, tracking the path's extremes and the largest
		// angle between the frame's motion and the mover's forward.
		while (Time.time < 7.99f)
		{
			Step();
			maxY = Mathf.Max(maxY, mover.position.y);
			minX = Mathf.Min(minX, mover.position.x);
			Vector3 move = mover.position - last;
			// Frames with almost no motion are skipped, since their direction is only noise.
			if (move.magnitude > 1e-3f) turned = Mathf.Max(turned, Vector3.Angle(move, mover.forward));
			last = mover.position;
		}
		Assert.True(maxY > 7.5f && minX < -4.5f, "first path: max y " + maxY + ", min x " + minX);
		Assert.True(turned < 75f, "not turned along the path: " + turned);     // it looks a tenth of the path ahead
		Near(Vector3.zero, mover.position);
		// About 9.9 s in, before the second path starts at 10 s, the mover must still rest at the
		// origin.
		Wait(1.9f);
		Near(Vector3.zero, mover.position);

		maxY = float.MinValue; minX = float.MaxValue;
		float maxX = float.MinValue;
		// Samples the second, three-point path up to just past 18 s, after which it must be back
		// at the origin.
		while (Time.time < 18.01f)
		{
			Step();
			maxY = Mathf.Max(maxY, mover.position.y);
			minX = Mathf.Min(minX, mover.position.x);
			maxX = Mathf.Max(maxX, mover.position.x);
		}
		Assert.Equal(3, test.NewPathV3.Length);
		Assert.True(maxY > 4.5f && maxY < 6.5f && minX > -1.5f && maxX > 4.5f, "second path: y " + maxY + ", x " + minX + ".." + maxX);
		Near(Vector3.zero, mover.position);
		NoErrors();
	}
}
