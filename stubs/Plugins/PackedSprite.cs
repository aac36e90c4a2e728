// Stand-in for SpriteManager 2's PackedSprite: a sprite whose numbered animations step through their frames at
// the framerate (looping) while its object is active; no drawing.
using UnityEngine;

public class PackedSprite : MonoBehaviour
{
	/// <summary>Frames per animation (an animation not listed here has 1 frame).</summary>
	public int[] FrameCounts;
	public float Framerate = 30f;
	public int CurrentAnim = -1;
	public int CurrentFrame;
	public bool Paused;
	float timer;

	int FrameCount => FrameCounts != null && CurrentAnim >= 0 && CurrentAnim < FrameCounts.Length && FrameCounts[CurrentAnim] > 0
		? FrameCounts[CurrentAnim] : 1;

	public void PlayAnim(int index) { CurrentAnim = index; CurrentFrame = 0; timer = 0; Paused = false; }
	public void PauseAnim() { Paused = true; }
	public void UnpauseAnim() { Paused = false; }
	public void SetFramerate(float fps) { Framerate = fps; }

	void Update()
	{
		if (CurrentAnim < 0 || Paused || Framerate <= 0) return;
		timer += Time.deltaTime;
		float frameTime = 1f / Framerate;
		while (timer >= frameTime)
		{
			timer -= frameTime;
			CurrentFrame = (CurrentFrame + 1) % FrameCount;
		}
	}
}
