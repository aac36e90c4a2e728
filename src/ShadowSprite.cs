/*
 * Switches the rider's shadow between ten PackedSprite references, so after any Play method
 * exactly one shadow object is active. ShadowsOff hides all ten, and PauseSprites and
 * UnPauseSprites freeze and resume every sprite together, whether it is visible or not. The two
 * turn methods also set a playback rate from a movement flag. No state is kept beyond the ten
 * references, so the visible shadow is always the one from the last Play call. Every method
 * dereferences all ten fields, so each must be assigned before any method runs.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

/// <summary>
/// Shows one shadow sprite for the rider's current state. Each *Play method turns its own sprite
/// on, turns the other nine off, then starts that sprite's first animation. A new state sprite must
/// be added to every method here.
/// </summary>
[Serializable]
public class ShadowSprite : MonoBehaviour
{
	/// <summary>
	/// Each of these ten references is used by every method, so one left unassigned throws in
	/// whichever method runs first.
	/// </summary>
	public PackedSprite StartIdle;

	public PackedSprite MountBike;

	public PackedSprite RideIdle;

	public PackedSprite RideFast;

	public PackedSprite JumpPlayer;

	public PackedSprite JumpStart;

	public PackedSprite JumpEnd;

	public PackedSprite Slide;

	public PackedSprite TurnLeft;

	public PackedSprite TurnRight;

	/// <summary>
	/// Pauses all ten sprites, including inactive ones, so every sprite resumes from where it
	/// stopped.
	/// </summary>
	public virtual void PauseSprites()
	{
		StartIdle.PauseAnim();
		MountBike.PauseAnim();
		RideIdle.PauseAnim();
		RideFast.PauseAnim();
		JumpPlayer.PauseAnim();
		JumpStart.PauseAnim();
		JumpEnd.PauseAnim();
		Slide.PauseAnim();
		TurnLeft.PauseAnim();
		TurnRight.PauseAnim();
	}

	/// <summary>
	/// Resumes all ten in the same order PauseSprites paused them, so a hidden sprite that was
	/// paused is resumed too, even though it stays inactive.
	/// </summary>
	public virtual void UnPauseSprites()
	{
		StartIdle.UnpauseAnim();
		MountBike.UnpauseAnim();
		RideIdle.UnpauseAnim();
		RideFast.UnpauseAnim();
		JumpPlayer.UnpauseAnim();
		JumpStart.UnpauseAnim();
		JumpEnd.UnpauseAnim();
		Slide.UnpauseAnim();
		TurnLeft.UnpauseAnim();
		TurnRight.UnpauseAnim();
	}

	/// <summary>
	/// Hides all shadows without starting any animation.
	/// </summary>
	public virtual void ShadowsOff()
	{
		// Only active flags change here; the pause state of each sprite is left as it was. The
		// next Play call brings back exactly one shadow.
		StartIdle.gameObject.SetActive(false);
		MountBike.gameObject.SetActive(false);
		RideIdle.gameObject.SetActive(false);
		RideFast.gameObject.SetActive(false);
		JumpPlayer.gameObject.SetActive(false);
		JumpStart.gameObject.SetActive(false);
		JumpEnd.gameObject.SetActive(false);
		Slide.gameObject.SetActive(false);
		TurnLeft.gameObject.SetActive(false);
		TurnRight.gameObject.SetActive(false);
	}

	/// <summary>
	/// Turning the other nine off in the same call means the previous state's shadow disappears in
	/// the same frame as the new one appears.
	/// </summary>
	public virtual void StartIdlePlay()
	{
		StartIdle.gameObject.SetActive(true);
		MountBike.gameObject.SetActive(false);
		RideIdle.gameObject.SetActive(false);
		RideFast.gameObject.SetActive(false);
		JumpPlayer.gameObject.SetActive(false);
		JumpStart.gameObject.SetActive(false);
		JumpEnd.gameObject.SetActive(false);
		Slide.gameObject.SetActive(false);
		TurnLeft.gameObject.SetActive(false);
		TurnRight.gameObject.SetActive(false);
		// PlayAnim runs only after SetActive, so the animation starts on an active object.
		StartIdle.PlayAnim(0);
	}

	/// <summary>
	/// Index 0 is passed to every PlayAnim call in this class, so a sprite with several animations
	/// only ever starts its first one from here.
	/// </summary>
	public virtual void MountBikePlay()
	{
		StartIdle.gameObject.SetActive(false);
		MountBike.gameObject.SetActive(true);
		RideIdle.gameObject.SetActive(false);
		RideFast.gameObject.SetActive(false);
		JumpPlayer.gameObject.SetActive(false);
		JumpStart.gameObject.SetActive(false);
		JumpEnd.gameObject.SetActive(false);
		Slide.gameObject.SetActive(false);
		TurnLeft.gameObject.SetActive(false);
		TurnRight.gameObject.SetActive(false);
		MountBike.PlayAnim(0);
	}

	public virtual void RideIdlePlay()
	{
		StartIdle.gameObject.SetActive(false);
		MountBike.gameObject.SetActive(false);
		RideIdle.gameObject.SetActive(true);
		RideFast.gameObject.SetActive(false);
		JumpPlayer.gameObject.SetActive(false);
		JumpStart.gameObject.SetActive(false);
		JumpEnd.gameObject.SetActive(false);
		Slide.gameObject.SetActive(false);
		TurnLeft.gameObject.SetActive(false);
		TurnRight.gameObject.SetActive(false);
		RideIdle.PlayAnim(0);
	}

	/// <summary>
	/// Same pattern as the other Play methods; only the sprite set to true and the one whose
	/// animation starts differ.
	/// </summary>
	public virtual void RideFastPlay()
	{
		StartIdle.gameObject.SetActive(false);
		MountBike.gameObject.SetActive(false);
		RideIdle.gameObject.SetActive(false);
		RideFast.gameObject.SetActive(true);
		JumpPlayer.gameObject.SetActive(false);
		JumpStart.gameObject.SetActive(false);
		JumpEnd.gameObject.SetActive(false);
		Slide.gameObject.SetActive(false);
		TurnLeft.gameObject.SetActive(false);
		TurnRight.gameObject.SetActive(false);
		RideFast.PlayAnim(0);
	}

	public virtual void JumpPlayerPlay()
	{
		StartIdle.gameObject.SetActive(false);
		MountBike.gameObject.SetActive(false);
		RideIdle.gameObject.SetActive(false);
		RideFast.gameObject.SetActive(false);
		JumpPlayer.gameObject.SetActive(true);
		JumpStart.gameObject.SetActive(false);
		JumpEnd.gameObject.SetActive(false);
		Slide.gameObject.SetActive(false);
		TurnLeft.gameObject.SetActive(false);
		TurnRight.gameObject.SetActive(false);
		JumpPlayer.PlayAnim(0);
	}

	public virtual void JumpStartPlay()
	{
		StartIdle.gameObject.SetActive(false);
		MountBike.gameObject.SetActive(false);
		RideIdle.gameObject.SetActive(false);
		RideFast.gameObject.SetActive(false);
		JumpPlayer.gameObject.SetActive(false);
		JumpStart.gameObject.SetActive(true);
		JumpEnd.gameObject.SetActive(false);
		Slide.gameObject.SetActive(false);
		TurnLeft.gameObject.SetActive(false);
		TurnRight.gameObject.SetActive(false);
		JumpStart.PlayAnim(0);
	}

	/// <summary>
	/// Calling this right after JumpStartPlay hides the start shadow and shows the end shadow;
	/// neither waits for the other's animation to finish.
	/// </summary>
	public virtual void JumpEndPlay()
	{
		StartIdle.gameObject.SetActive(false);
		MountBike.gameObject.SetActive(false);
		RideIdle.gameObject.SetActive(false);
		RideFast.gameObject.SetActive(false);
		JumpPlayer.gameObject.SetActive(false);
		JumpStart.gameObject.SetActive(false);
		JumpEnd.gameObject.SetActive(true);
		Slide.gameObject.SetActive(false);
		TurnLeft.gameObject.SetActive(false);
		TurnRight.gameObject.SetActive(false);
		JumpEnd.PlayAnim(0);
	}

	public virtual void SlidePlay()
	{
		StartIdle.gameObject.SetActive(false);
		MountBike.gameObject.SetActive(false);
		RideIdle.gameObject.SetActive(false);
		RideFast.gameObject.SetActive(false);
		JumpPlayer.gameObject.SetActive(false);
		JumpStart.gameObject.SetActive(false);
		JumpEnd.gameObject.SetActive(false);
		Slide.gameObject.SetActive(true);
		TurnLeft.gameObject.SetActive(false);
		TurnRight.gameObject.SetActive(false);
		Slide.PlayAnim(0);
	}

	/// <summary>
	/// MoveLeft picks the playback speed: 105 frames per second while moving, 30 while not. The two
	/// checks are exclusive, so exactly one rate is set.
	/// </summary>
	public virtual void TurnLeftPlay(bool MoveLeft)
	{
		StartIdle.gameObject.SetActive(false);
		MountBike.gameObject.SetActive(false);
		RideIdle.gameObject.SetActive(false);
		RideFast.gameObject.SetActive(false);
		JumpPlayer.gameObject.SetActive(false);
		JumpStart.gameObject.SetActive(false);
		JumpEnd.gameObject.SetActive(false);
		Slide.gameObject.SetActive(false);
		TurnLeft.gameObject.SetActive(true);
		TurnRight.gameObject.SetActive(false);
		// The framerate is set after PlayAnim, so it applies to the animation that has just
		// started.
		TurnLeft.PlayAnim(0);
		// Example: TurnLeftPlay(true) plays at 105, and a later TurnLeftPlay(false) drops it to
		// 30. Because both cases set a rate, no call relies on the rate left by an earlier one.
		if (MoveLeft)
		{
			TurnLeft.SetFramerate(105);
		}
		if (!MoveLeft)
		{
			TurnLeft.SetFramerate(30);
		}
	}

	/// <summary>
	/// Mirrors TurnLeftPlay: 105 frames per second while moving right, 30 otherwise.
	/// </summary>
	public virtual void TurnRightPlay(bool MoveRight)
	{
		StartIdle.gameObject.SetActive(false);
		MountBike.gameObject.SetActive(false);
		RideIdle.gameObject.SetActive(false);
		RideFast.gameObject.SetActive(false);
		JumpPlayer.gameObject.SetActive(false);
		JumpStart.gameObject.SetActive(false);
		JumpEnd.gameObject.SetActive(false);
		Slide.gameObject.SetActive(false);
		TurnLeft.gameObject.SetActive(false);
		TurnRight.gameObject.SetActive(true);
		TurnRight.PlayAnim(0);
		// Example: TurnRightPlay(false) sets 30 frames per second; a following TurnRightPlay(true)
		// raises it to 105 right after restarting the animation.
		if (MoveRight)
		{
			TurnRight.SetFramerate(105);
		}
		if (!MoveRight)
		{
			TurnRight.SetFramerate(30);
		}
	}
}
