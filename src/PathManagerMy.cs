using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The rider's controller: rides the three lane paths (PathNumber 1 left, 2 middle, 3 right) with the
/// hoMove on this object, counts the metres, steers within the lanes the road allows, and plays the
/// rider's part of crashes, revives, jumps, slides, perks, camera moves and sounds, and its shadow.
/// </summary>
[Serializable]
public class PathManagerMy : MonoBehaviour
{
	// lane paths and speed
	public PathManager Path1;
	public PathManager Path2;
	public PathManager Path3;
	public int PathNumber = 2;
	public float[] BikeSpeeds;
	public float BikeSpeed = 10;
	public float BoostSpeed = 5;
	public int LevelDistance;

	// rider, rag doll and camera
	public Transform PlayerMesh;
	public ragdollScript RagDoll;
	public int ZVelocityForce;
	public int YVelocityForce;
	public Transform Cam;
	public float JumpPower = 20;
	public float BigSloapPower = 1.5f;
	public bool BigSloap;
	public float TiltAngle = 15;

	// controls: on-screen buttons (MoveLeft/MoveRight) or swipes of at least SwipeDistance pixels
	public bool ButtonControls;
	public float SwipeDistance = 50;

	// state read and set by GameManager and RoadEventTrigger
	public bool StopColliding;
	public bool FromSaveMe;
	public bool PerkActive;
	public float PerkRate;
	public bool GoldPickUpTrue;
	public bool TutorialOn;
	public bool TutorialOnScore;
	public GameObject[] TutorialTriggers;
	public CoinsMagnet CoinsMagnetScript;

	// sounds
	public bool SoundOn;
	public bool PlayOnWoodSoundTrue;
	public AudioClip FallSound;
	public AudioClip WaterSplash;
	public AudioClip OnWoodSound;
	public AudioClip PerkEndSound;
	public AudioClip PerkPickUpSound;
	public AudioClip PerkPickUpSoundGold;
	public SoundEnviorment Wind;

	// the rider's shadow (a turn, a take-off and a landing show for ShadowTime), the swipe jump and slide,
	// perk pick-ups spawned PerkDistance metres ahead every PerkRate seconds, the road pieces each run rolls afresh
	public ShadowSprite ShadowScript;
	public float ShadowTime = 0.3f;
	public float JumpForce = 0.4f;
	public float SlideTime = 1;
	public GameObject[] PerkPickUps;
	public float PerkDistance = 30;
	public GameObject[] RoadPieces;

	private hoMove move;
	private GameManager manager;
	private bool riding;
	private int minLane = 1;
	private int maxLane = 3;
	private float lastTravelled;
	private float metres;
	private Vector2 touchStart;
	private bool swiped;
	private float camTilt;
	private Vector3 camPos;
	private Vector3 camEuler;
	private Vector3 meshPos;
	private Vector3 meshEuler;
	private Transform[] ragParts;
	private Vector3[] ragPos;
	private Vector3[] ragEuler;
	private Collider box;
	private Vector3 boxCenter;
	private Vector3 boxSize;
	private bool jumping;
	private bool sliding;
	private int shadowStep;
	private float perkTime;
	private Transform perk;

	public virtual void Awake()
	{
		move = GetComponent<hoMove>();
		manager = (GameManager)FindObjectOfType(typeof(GameManager));
		camPos = Cam.localPosition;
		camEuler = Cam.localEulerAngles;
		meshPos = PlayerMesh.localPosition;
		meshEuler = PlayerMesh.localEulerAngles;
		box = GetComponent<Collider>();
		boxCenter = box.center;
		boxSize = box.size;
		// rag doll poses to put back after a crash: the bike first, then the body parts
		ragParts = new Transform[RagDoll.RagDollParts.Length + 1];
		ragParts[0] = RagDoll.RagDollBike.transform;
		for (int i = 0; i < RagDoll.RagDollParts.Length; i++)
			ragParts[i + 1] = RagDoll.RagDollParts[i].transform;
		ragPos = new Vector3[ragParts.Length];
		ragEuler = new Vector3[ragParts.Length];
		for (int i = 0; i < ragParts.Length; i++)
		{
			ragPos[i] = ragParts[i].localPosition;
			ragEuler[i] = ragParts[i].localEulerAngles;
		}
	}

	public virtual void Update()
	{
		if (riding)
		{
			metres += move.travelled - lastTravelled;
			lastTravelled = move.travelled;
			// one metre at a time, so GameManager sees every whole distance (it shows each 100 m)
			while (metres >= 1)
			{
				metres -= 1;
				LevelDistance++;
				manager.LevelDistance++;
				if (TutorialOnScore == false)
					manager.ScoreTextUpdate();
			}
			if (TutorialOn == false)
			{
				perkTime += Time.deltaTime;
				if (perkTime >= PerkRate)
				{
					perkTime = 0;
					SpawnPerk();
				}
			}
		}
		if (ButtonControls == false)
		{
			foreach (Touch touch in Input.touches)
			{
				if (touch.phase == TouchPhase.Began)
				{
					touchStart = touch.position;
					swiped = false;
				}
				else if (swiped == false && (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Ended))
				{
					float dx = touch.position.x - touchStart.x;
					float dy = touch.position.y - touchStart.y;
					if (Mathf.Abs(dx) > SwipeDistance && Mathf.Abs(dx) > Mathf.Abs(dy))
					{
						swiped = true;
						if (dx < 0)
							MoveLeft();
						else
							MoveRight();
					}
					else if (Mathf.Abs(dy) > SwipeDistance)
					{
						swiped = true;
						if (dy > 0)
							Jump();
						else
							Slide();
					}
				}
			}
		}
	}

	public virtual void BikeStats(int bikeIndex)
	{
		BikeSpeed = BikeSpeeds[bikeIndex];
		move.ChangeSpeed(BikeSpeed);
	}

	public virtual void StartGame()
	{
		PutRiderBack();
		PathNumber = 2;
		AllLanes();
		LevelDistance = 0;
		metres = 0;
		move.ChangeSpeed(BikeSpeed);
		move.SetPath(Path2);
		lastTravelled = move.travelled;
		RagDoll.Animation02();
		riding = true;
		perkTime = 0;
		shadowStep++;
		ShadowScript.RideFastPlay();
	}

	// ------ steering ------
	public virtual void MoveLeft()
	{
		Steer(PathNumber - 1);
	}

	public virtual void MoveRight()
	{
		Steer(PathNumber + 1);
	}

	/// <summary>
	/// A move to the next lane while riding: made within the lanes the road allows, refused at their edge;
	/// the turn shadow plays fast for a move, slowly for a refusal.
	/// </summary>
	private void Steer(int lane)
	{
		if (riding == false || move.paused)
			return;
		bool moves = lane >= minLane && lane <= maxLane;
		if (lane < PathNumber)
			ShadowScript.TurnLeftPlay(moves);
		else
			ShadowScript.TurnRightPlay(moves);
		if (moves)
			ToLane(lane);
		StartCoroutine(RideOn(ShadowTime));
	}

	/// <summary>
	/// After `time` the shadow of the ride as it is then (in the air, sliding or riding fast) comes back, unless
	/// another state was played meanwhile.
	/// </summary>
	private IEnumerator RideOn(float time)
	{
		int step = ++shadowStep;
		yield return new WaitForSeconds(time);
		if (riding == false || step != shadowStep)
			yield break;
		if (jumping)
			ShadowScript.JumpPlayerPlay();
		else if (sliding)
			ShadowScript.SlidePlay();
		else
			ShadowScript.RideFastPlay();
	}

	public virtual void Jump()
	{
		if (riding && move.paused == false && jumping == false && sliding == false)
			StartCoroutine(RampJump(JumpForce));
	}

	public virtual void Slide()
	{
		if (riding && move.paused == false && jumping == false && sliding == false)
			StartCoroutine(SlideNow());
	}

	/// <summary>
	/// The rider ducks for SlideTime: its box half as high, so it passes under what hangs above it.
	/// </summary>
	private IEnumerator SlideNow()
	{
		sliding = true;
		shadowStep++;
		ShadowScript.SlidePlay();
		RagDoll.PlayerMesh.GetComponent<Animation>().CrossFade("Slide");
		box.size = new Vector3(boxSize.x, boxSize.y / 2, boxSize.z);
		box.center = boxCenter - new Vector3(0, boxSize.y / 4, 0);
		yield return new WaitForSeconds(SlideTime);
		sliding = false;
		box.size = boxSize;
		box.center = boxCenter;
		if (riding)
			RagDoll.Animation02();
		yield return RideOn(0);
	}

	/// <summary>
	/// Puts the rider on another lane path at the same distance along the road.
	/// </summary>
	private void ToLane(int lane)
	{
		float distance = move.distance;
		PathNumber = lane;
		if (lane == 1)
			move.SetPath(Path1);
		if (lane == 2)
			move.SetPath(Path2);
		if (lane == 3)
			move.SetPath(Path3);
		move.distance = distance;
		lastTravelled = move.travelled;
	}

	/// <summary>
	/// Sets the lanes the road allows and moves the rider into the nearest allowed one.
	/// </summary>
	private void Lanes(int min, int max)
	{
		minLane = min;
		maxLane = max;
		if (PathNumber < min)
			ToLane(min);
		if (PathNumber > max)
			ToLane(max);
	}

	public virtual void AllLanes()
	{
		Lanes(1, 3);
	}

	public virtual void OneLane(bool value)
	{
		if (value)
			Lanes(2, 2);
		else
			AllLanes();
	}

	public virtual void TwoLanesLeftOnly(bool value)
	{
		if (value)
			Lanes(1, 2);
		else
			AllLanes();
	}

	public virtual void TwoLanesRightOnly(bool value)
	{
		if (value)
			Lanes(2, 3);
		else
			AllLanes();
	}

	// the road splits into separate lanes: the rider stays on the one it is on
	public virtual void SplitRoad()
	{
		Lanes(PathNumber, PathNumber);
	}

	// a single lane splits off: once past the split point the rider is held on its lane
	public virtual IEnumerator SplitRoadSingle()
	{
		yield return new WaitForSeconds(0.5f);
		SplitRoad();
	}

	// the single lane joins the main road again: back to the middle, all lanes open
	public virtual void SingleConnector()
	{
		AllLanes();
		ToLane(2);
	}

	// ------ pause, crash, revive, reset ------
	public virtual void PauseGame()
	{
		move.Pause();
		ShadowScript.PauseSprites();
	}

	public virtual void UnPauseGame()
	{
		if (riding)
			move.Resume();
		ShadowScript.UnPauseSprites();
	}

	public virtual IEnumerator GameOver()
	{
		riding = false;
		move.Stop();
		ShadowScript.ShadowsOff();
		RagDoll.ZVelocityForce = ZVelocityForce;
		RagDoll.YVelocityForce = YVelocityForce;
		RagDoll.PlayerMesh.GetComponent<Animation>().Stop();
		yield return RagDoll.SetKinematic(false);
	}

	public virtual IEnumerator LifeDisqualify()
	{
		StopColliding = true;
		yield return new WaitForSeconds(1);
		StopColliding = false;
	}

	/// <summary>
	/// Puts the rider back on its lane where it fell and rides on after GameManager's count-down
	/// (3, 2, 1 shown for 3.2 s before "GO!").
	/// </summary>
	public virtual IEnumerator SaveMe()
	{
		FromSaveMe = true;
		PutRiderBack();
		ToLane(PathNumber);
		move.Pause();
		yield return new WaitForSeconds(3.2f);
		move.ChangeSpeed(BikeSpeed);
		RagDoll.Animation02();
		riding = true;
		shadowStep++;
		ShadowScript.RideFastPlay();
		move.Resume();
		FromSaveMe = false;
		// the run is on again: the next crash counts
		manager.GameOverTrue = false;
		manager.SaveMe = false;
	}

	public virtual IEnumerator Reset()
	{
		BackToStart();
		yield break;
	}

	public virtual void GameOverQuit()
	{
		BackToStart();
	}

	private void BackToStart()
	{
		riding = false;
		PutRiderBack();
		PathNumber = 2;
		AllLanes();
		move.SetPath(Path2);
		move.Stop();
		move.ChangeSpeed(BikeSpeed);
		StopColliding = false;
		FromSaveMe = false;
		BigSloap = false;
		ResetCam();
		// the road's pieces off and on: the next run rides a freshly rolled road (ramp coins laid again)
		for (int i = 0; i < RoadPieces.Length; i++)
		{
			RoadPieces[i].SetActive(false);
			RoadPieces[i].SetActive(true);
		}
	}

	/// <summary>
	/// Rag doll back to kinematic in its riding pose, rider mesh back to its place.
	/// </summary>
	private void PutRiderBack()
	{
		StartCoroutine(RagDoll.SetKinematic(true));
		RagDoll.RagDollBike.isKinematic = true;
		for (int i = 0; i < ragParts.Length; i++)
		{
			ragParts[i].localPosition = ragPos[i];
			ragParts[i].localEulerAngles = ragEuler[i];
		}
		PlayerMesh.localPosition = meshPos;
		PlayerMesh.localEulerAngles = meshEuler;
		// a jump or slide cut short by the road's reset ends here
		jumping = false;
		sliding = false;
		box.center = boxCenter;
		box.size = boxSize;
	}

	// ------ camera and rider moves ------
	public virtual void ResetCam()
	{
		LeanTween.cancel(Cam.gameObject);
		camTilt = 0;
		Cam.localPosition = camPos;
		Cam.localEulerAngles = camEuler;
	}

	public virtual IEnumerator CamShakeStairs()
	{
		Vector3 position = Cam.localPosition;
		for (float t = 0; t < 1; t += Time.deltaTime)
		{
			Cam.localPosition = position + new Vector3(UnityEngine.Random.Range(-0.05f, 0.05f), UnityEngine.Random.Range(-0.05f, 0.05f), 0);
			yield return null;
		}
		Cam.localPosition = position;
	}

	public virtual IEnumerator CamTilt(float camTiltSloap)
	{
		float from = camTilt;
		camTilt = camTiltSloap;
		yield return Turn(Cam, camEuler, new Vector3(from, 0, 0), new Vector3(camTiltSloap, 0, 0), 0.5f);
	}

	public virtual void CamToBigSloapPosDesert(int sloapSize)
	{
		LeanTween.moveLocal(Cam.gameObject, camPos + new Vector3(0, sloapSize * 0.5f, -sloapSize), 1);
	}

	public virtual void CamToBigSloapPosDesertFirstPerson(int sloapSize)
	{
		LeanTween.moveLocal(Cam.gameObject, camPos + new Vector3(0, sloapSize * 0.5f, 0), 1);
	}

	public virtual void EndDesertSloap()
	{
		LeanTween.moveLocal(Cam.gameObject, camPos, 1);
	}

	// the rider leans to the side of tiltDirection (1 right, -1 left) and back
	public virtual IEnumerator TiltAnimation(int tiltDirection)
	{
		Vector3 lean = new Vector3(0, 0, -tiltDirection * TiltAngle);
		yield return Turn(PlayerMesh, meshEuler, Vector3.zero, lean, 0.3f);
		yield return Turn(PlayerMesh, meshEuler, lean, Vector3.zero, 0.3f);
	}

	private IEnumerator Turn(Transform target, Vector3 baseEuler, Vector3 from, Vector3 to, float time)
	{
		for (float k = 0; k < 1; )
		{
			k = Mathf.Clamp01(k + Time.deltaTime / time);
			target.localEulerAngles = baseEuler + Vector3.Lerp(from, to, k);
			yield return null;
		}
	}

	/// <summary>
	/// A jump arc of the rider mesh and its box: starts upwards at jumpForce * JumpPower (times
	/// BigSloapPower on a big slope) and falls back with gravity; none starts in the air. The shadow
	/// takes off, flies after ShadowTime and lands.
	/// </summary>
	public virtual IEnumerator RampJump(float jumpForce)
	{
		if (jumping)
			yield break;
		jumping = true;
		ShadowScript.JumpStartPlay();
		StartCoroutine(RideOn(ShadowTime));
		float velocity = jumpForce * JumpPower;
		if (BigSloap)
			velocity *= BigSloapPower;
		float height = 0;
		do
		{
			velocity -= 9.81f * Time.deltaTime;
			height += velocity * Time.deltaTime;
			Vector3 position = PlayerMesh.localPosition;
			position.y = meshPos.y + (height > 0 ? height : 0);
			PlayerMesh.localPosition = position;
			box.center = boxCenter + new Vector3(0, position.y - meshPos.y, 0);
			yield return null;
		}
		while (height > 0);
		BigSloap = false;
		jumping = false;
		if (riding)
			ShadowScript.JumpEndPlay();
		StartCoroutine(RideOn(ShadowTime));
	}

	// ------ speed ------
	public virtual void SpeedFaster(float sloapSpeed)
	{
		move.ChangeSpeed(BikeSpeed + sloapSpeed);
	}

	public virtual void Speedslower(float sloapSpeed)
	{
		move.ChangeSpeed(BikeSpeed - sloapSpeed);
	}

	public virtual IEnumerator SpeedNormaler()
	{
		float from = move.speed;
		for (float k = 0; k < 1; )
		{
			k = Mathf.Clamp01(k + Time.deltaTime);
			move.ChangeSpeed(Mathf.Lerp(from, BikeSpeed, k));
			yield return null;
		}
	}

	// ------ perks and gold ------
	public virtual IEnumerator PerkMagnetOn(int time)
	{
		PerkActive = true;
		manager.LevelPerksCollected++;
		yield return CoinsMagnetScript.SendPerkMagnetOn(time);
	}

	public virtual IEnumerator PerkShieldOn(int time)
	{
		// GameManager keeps the rider from dying while the shield lasts
		PerkActive = true;
		manager.LevelPerksCollected++;
		yield break;
	}

	public virtual IEnumerator PerkInvesibiltyOn(float time)
	{
		PerkActive = true;
		manager.LevelPerksCollected++;
		StopColliding = true;
		yield return new WaitForSeconds(time);
		StopColliding = false;
	}

	// the boost lasts 5 s, as GameManager.PerkBoostOn
	public virtual IEnumerator PerkBoostOn()
	{
		PerkActive = true;
		manager.LevelPerksCollected++;
		StopColliding = true;
		move.ChangeSpeed(BikeSpeed + BoostSpeed);
		yield return new WaitForSeconds(5);
		StopColliding = false;
		yield return SpeedNormaler();
	}

	/// <summary>
	/// A perk pick-up from the "Perks" pool PerkDistance metres ahead on a lane the road allows; the
	/// one spawned before goes back to the pool if it was left untaken.
	/// </summary>
	private void SpawnPerk()
	{
		SpawnPool pool = PoolManager.Pools["Perks"];
		if (perk != null && perk.gameObject.activeSelf)
			pool.Despawn(perk);
		int lane = UnityEngine.Random.Range(minLane, maxLane + 1);
		// the lane paths run side by side: one lane to the right is Path3 less Path2
		Vector3 side = Path3.waypoints[0].position - Path2.waypoints[0].position;
		Vector3 position = transform.position + transform.forward * PerkDistance + side * (lane - PathNumber);
		Transform prefab = PerkPickUps[UnityEngine.Random.Range(0, PerkPickUps.Length)].transform;
		perk = pool.Spawn(prefab, position, transform.rotation, pool.transform);
	}

	public virtual void GoldPickUp()
	{
		GoldPickUpTrue = true;
	}

	public virtual void HideTutorialTriggers()
	{
		for (int i = 0; i < TutorialTriggers.Length; i++)
			TutorialTriggers[i].SetActive(false);
	}

	// ------ sounds ------
	private void PlaySound(AudioClip clip)
	{
		if (SoundOn)
			AudioSource.PlayClipAtPoint(clip, transform.position);
	}

	public virtual IEnumerator PlayFallSound()
	{
		PlaySound(FallSound);
		yield break;
	}

	public virtual IEnumerator WaterSplashSound(float delay)
	{
		yield return new WaitForSeconds(delay);
		PlaySound(WaterSplash);
	}

	public virtual void PlayOnWoodSound()
	{
		PlaySound(OnWoodSound);
	}

	public virtual void PlayPedalingSound()
	{
		if (SoundOn)
			RagDoll.PlayPedalingSound();
	}

	public virtual void PlayPerkEndSound()
	{
		PlaySound(PerkEndSound);
	}

	public virtual void PlayPerkPickUpSound()
	{
		PlaySound(PerkPickUpSound);
	}

	public virtual void PlayPerkPickUpSoundGold()
	{
		PlaySound(PerkPickUpSoundGold);
	}

	public virtual void OnRampFloor()
	{
		RagDoll.OnRamp = true;
	}

	public virtual IEnumerator OnRampFloorFalse()
	{
		yield return new WaitForSeconds(0.5f);
		RagDoll.OnRamp = false;
	}

	public virtual void InTunnelRoadTrue()
	{
		Wind.StopSound();
	}

	public virtual void InTunnelRoadFalse()
	{
		if (SoundOn)
			Wind.PlayWindSound();
	}
}
