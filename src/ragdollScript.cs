/*
 * Drives a bike rider that either plays mount and ride animations with pedaling and wind audio, or
 * falls as a physics ragdoll. SetKinematic switches the bike and every ragdoll body between
 * kinematic and simulated. When it releases them, it first launches the bike, waits 0.1 seconds,
 * then frees and launches the parts. The Z, X, C and V keys trigger the fall, the reset, mounting
 * and riding. Animation events on the MountBike and RideFast clips call the pedaling sound
 * methods.
 */
using UnityEngine;
using System.Collections;

public class ragdollScript : MonoBehaviour 
{
    public GameObject PlayerMesh;
	public  AudioSource myAudio;
	public  AudioSource myAudio01;
	
	public  AudioClip[] WindSounds ;
	public  AudioClip PedalingStartSound ;
	public  AudioClip PedalingSound ;
	public  AudioClip[] PedalingSounds ;
	public bool OnRamp;
	
	public  AudioClip[] OnWoodSounds;
	// The pedaling events are added to the clips once; StartAnimate runs again on each X press.
	bool MountEventAdded;
	bool RideFastEventAdded;
	
	public void Awake()
	{
	 	// With true, the coroutine never waits, so all parts become kinematic within this call.
	 	StartCoroutine(SetKinematic (true));
		RagDollBike.isKinematic= true;
		// Replaces any assigned myAudio with this object's AudioSource; myAudio01 keeps its
		// assigned source for wind.
		myAudio = GetComponent<AudioSource>();
	}
	
	public void Start () {
		StartAnimate();
	}

	public void StartAnimate () {
	 	StartCoroutine(SetKinematic (true));
		RagDollBike.isKinematic= true;
		PlayWindSound();
		RideFastEvent();
		MountBikeEvent();
	}
	
	public void Animation01 () {
	myAudio.Stop();
	PlayerMesh.GetComponent<Animation>().wrapMode = WrapMode.Once;
	PlayerMesh.GetComponent<Animation>().CrossFade ("MountBike");
	}
	
	public void Animation02 () {
	PlayerMesh.GetComponent<Animation>().wrapMode = WrapMode.Loop;
	PlayerMesh.GetComponent<Animation>().CrossFade ("RideFast");
	}
	
	public void PlayWindSound () {
	
	// The integer Random.Range excludes its maximum, so any index from 0 to Length-1 can be
	// picked.
	myAudio01.clip = WindSounds[Random.Range(0, WindSounds.Length)];
	myAudio01.loop = true;
	myAudio01.volume = 0.5f;
	myAudio01.Play();
	
	}
	
	public void PlayPedalingSound(){
		print(PedalingSounds.Length);
		myAudio.clip = PedalingSounds[Random.Range(0, PedalingSounds.Length)];
		myAudio.volume = 0.3f;
			// On a ramp, the wood clip and louder volume replace the choice made above.
			if(OnRamp)
				{
				myAudio.clip = OnWoodSounds[Random.Range(0, OnWoodSounds.Length)];
				myAudio.volume = 0.5f;
				}
		myAudio.Play();
	}
	
	public void PlayPedalingStartSound(){
		myAudio.clip = PedalingStartSound;
		myAudio.loop = false;
		myAudio.volume = 0.6f;
		myAudio.Play();
	}
	
	public void MountBikeEvent () {
	 if (MountEventAdded) return;
	 MountEventAdded = true;
	 AnimationEvent e = new AnimationEvent();
	 e.functionName = "PlayPedalingStartSound";
	 // Time 0 fires at clip start, so looping RideFast picks a fresh pedaling clip each cycle.
	 e.time = 0;
	 PlayerMesh.GetComponent<Animation>()["MountBike"].layer = 1;
	 PlayerMesh.GetComponent<Animation>()["MountBike"].clip.AddEvent(e);
	}
	public void RideFastEvent () {
	 if (RideFastEventAdded) return;
	 RideFastEventAdded = true;
	 AnimationEvent e = new AnimationEvent();
	 e.functionName = "PlayPedalingSound";
	 e.time = 0;
	 PlayerMesh.GetComponent<Animation>()["RideFast"].layer = 1;
	 PlayerMesh.GetComponent<Animation>()["RideFast"].clip.AddEvent(e);
	}
	
	public void Update () {
		if (Input.GetKeyDown (KeyCode.Z))
		 {
		 PlayerMesh.GetComponent<Animation>().Stop();
		 // The animation is stopped first so the released bodies are not still posed by it.
		 StartCoroutine(SetKinematic (false));
		 }
		if (Input.GetKeyDown (KeyCode.X))
		 {
		 StartCoroutine(SetKinematic (true));
		 StartAnimate();
		 }
		 
		 if (Input.GetKeyDown (KeyCode.C)) Animation01();
		 if (Input.GetKeyDown (KeyCode.V)) Animation02();
		}
	public Rigidbody RagDollBike;
	public Rigidbody[] RagDollParts;
	public int YVelocityForce;
	public int ZVelocityForce;
	public int YBikeVelocityForce;
	public int ZBikeVelocityForce;
	
	public IEnumerator SetKinematic (bool KinematicState)
	{
		
	 if(!KinematicState)
	 	{
	 	// This layer rule is global and stays set after X makes the bodies kinematic again.
	 	Physics.IgnoreLayerCollision (LayerMask.NameToLayer("RagDoll"), LayerMask.NameToLayer("DontCollide"), true); 
		 RagDollBike.isKinematic= false;
		 RagDollBike.velocity = transform.forward * ZBikeVelocityForce;
		 Vector3 bikeVelocity = RagDollBike.velocity;
		 bikeVelocity.y = YBikeVelocityForce;
		 // The y component is overwritten: with Z=10 and Y=5, the velocity is forward times 10
		 // with y set to 5.
		 RagDollBike.velocity = bikeVelocity;
		 RagDollBike.angularVelocity = new Vector3(0, YBikeVelocityForce, ZBikeVelocityForce);
		 // The bike moves for 0.1 seconds before the rider's parts are freed.
		 yield return new WaitForSeconds (0.1f);
		 }
		for (int i = 0; i < RagDollParts.Length; i++) RagDollParts[i].isKinematic = KinematicState;
		
		if(!KinematicState)
	 	{
		myAudio.Stop();
		
		// Only the first part gets a launch velocity; the others start from rest and follow
		// through physics.
		RagDollParts[0].velocity = transform.forward * ZVelocityForce;
		 Vector3 partVelocity = RagDollParts[0].velocity;
		 partVelocity.y = YVelocityForce;
		 RagDollParts[0].velocity = partVelocity;
		 RagDollParts[0].angularVelocity = new Vector3(0, YVelocityForce, ZVelocityForce);
		}
		
		
	}
}
