/*
 * Configures and animates one obstacle whose kind is set by inspector flags: tree, fence, animal
 * or person, parked car, highway car, trash or ramp. Each enable rerolls its look, and when
 * PositionsParent is set it also moves the obstacle to a random child point. Start records the
 * resting local X of the moving parts and picks a ramp. Callers invoke AnimalAnimation to start
 * movement and AnimalAnimationStop for the hit reaction. The reset coroutines and OnDisable put
 * tweened parts back at the recorded X for reuse, and Unspawn and UnspawnObstical return the
 * object to its pool unless FixedObsticle is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class ObsticleTrigger: MonoBehaviour {
	
	
	private GameManager manager;
	
	// Pick Spawn Points
	public Transform[] SpawnPointsArray;
	public Transform Position;
	/// <summary>
	/// Filled by RandomSpawn: the child count of the spawn parent and the index picked from it.
	/// </summary>
	public int SpawnLength;
	public int SpawnPick;
	/// <summary>
	/// When true, both unspawn paths leave the object in the scene instead of despawning it.
	/// </summary>
	public bool FixedObsticle = false;
	public GameObject PositionsParent;
	
	public bool Tree;
	public bool Fence;
	public GameObject Fence02;
	public bool TreeFall;
	
	public bool AnimalObstical;
	public bool Stag;
	public GameObject StagGameObject;
	public bool Trash;
	public GameObject TrashGameObject;
	public GameObject StandingCleaner;
	
	public bool CarObstical;
    public RoadInfo RoadInfo;
	public bool CarHighWay;
	public bool RightLane;
	public int CarPassTime;
	public int CarPassDistance;
	public GameObject CarGameObject;
	/// <summary>
	/// Resting local X of CarGameObject, taken in Start and restored by OnDisable and both highway
	/// resets.
	/// </summary>
	public float CarStartPosX;
	/// <summary>
	/// Values 1 to 3 pick Car01 (or Car04) to Car03; see OnEnable for the odds.
	/// </summary>
	public int CarChoice;
	public GameObject Car01;
	public GameObject Car02;
	public GameObject Car03;
	public bool FourCars;
	public GameObject Car04;
	public GameObject CloseCargo;
	public GameObject OpenCargo;
	public GameObject Wheel01;
	public GameObject Wheel02;
	public GameObject Wheel03;
	public GameObject Wheel04;
	public GameObject CarLightLeft;
	public GameObject CarLightRight;
	
	public bool Dog;
	public GameObject DogGameObject;
	public GameObject DogMesh;
	public GameObject DogAnimationMesh;
	public PackedSprite DogShadow;
	public Texture[] DogTextures;
	
	public bool Cleaner;
	public GameObject CleanerMesh;

    public bool Worker;
    public GameObject WorkerMesh;
	
	public bool RampSwitch;
	public GameObject Ramp;
	public GameObject FavelaRamp;
	
	public string AnimationName;
	
	public bool Difficulty01;
	public bool Difficulty02;
	public bool Difficulty03;
	public bool Difficulty04;

	// Unspawn
	public Transform DespawnParent;
	private Transform myTransform;

	public Transform target;
	
	public string PoolName;

	public bool UnspawnObsticalTrue;
    public GameManager Manager;

    public GameObject ParticlesLeaves;
    public GameObject ParticlesDust;

	
	/// <summary>
	/// The mesh whose Animation component receives the clip calls; OnEnable points it at the dog,
	/// cleaner or worker mesh.
	/// </summary>
	public GameObject AnimationMesh;
	
	public AudioSound AudioSoundScript;
    public AudioSound AudioSoundScript01;
	
	/// <summary>
	/// Resting local X shared by the stag and the dog parent; only one of them is read back,
	/// depending on the flags.
	/// </summary>
	public float AnimalStartPosX;
	
	public void Awake ()
	{
        // Cache our transform because accessing that is faster than
        // calling GameObject.transform everytime.
		
		// fallback to find the despawnparent in case
		// it wasn't configured in the editor
		myTransform = transform;		
		// Runs as a coroutine so the tag lookup can be delayed without holding up Awake.
		StartCoroutine(FindDespawnParent());
		

	}
	
	public IEnumerator FindDespawnParent () {
		if (DespawnParent == null
		    && GameObject.FindWithTag("DespawnParent")) {
            // Each instance waits a random time between zero and one second before the lookup, and
            // only when no parent was assigned and a tagged object exists.
            yield return new WaitForSeconds(Random.value); 		

			DespawnParent = GameObject.FindWithTag("DespawnParent").transform;
		}
	}
	
	
	public IEnumerator RandomSpawn(GameObject SpawnPointsParent){
		
		// The half-second wait lets the object settle after enable; if it was deactivated in the
		// meantime, the move is skipped.
		yield return new WaitForSeconds(0.5f);	
		
		
		if (gameObject.activeInHierarchy==true){
						
			// The array is rebuilt on every call, so children added or removed under the parent
			// are picked up. With 4 children, SpawnPick is 0 to 3, since the integer Random.Range
			// excludes its upper bound.
			SpawnPointsArray = new Transform[SpawnPointsParent.transform.childCount];
			
			for(int i=0;i<SpawnPointsParent.transform.childCount;i++) SpawnPointsArray[i] = SpawnPointsParent.transform.GetChild(i).transform;

			SpawnLength = SpawnPointsArray.Length;
			
			SpawnPick = Random.Range(0, SpawnLength);
			
			Position = this.SpawnPointsArray[SpawnPick];
			
			myTransform.position = Position.transform.position;

		}
		
	}
	

	public void Unspawn ()
	{
		if (!FixedObsticle) {
			// Despawns at once, in the caller's frame.
			PoolManager.Pools[PoolName].Despawn(myTransform, DespawnParent);
		}
	}
	
		public void UnspawnObstical ()
	{
		StartCoroutine(UnspawnObsticalNow());
	}
	
	public IEnumerator UnspawnObsticalNow ()
	{
		// Waiting one frame makes the despawn happen after the rest of the current frame's work,
		// unlike Unspawn.
		yield return null;

		if (!FixedObsticle) {
			PoolManager.Pools[PoolName].Despawn(myTransform, DespawnParent);
		}
		
	}


	
	
	public void LookAtTarget(){
		transform.LookAt(target);
	}
	
	
	public void Start()
	{
		
		// These X values are read before any tween has moved the parts, so later resets have a
		// resting point to return to.
		if (Stag) AnimalStartPosX = StagGameObject.transform.localPosition.x;
		// Dog, Cleaner and Worker all read DogGameObject because the three looks share that
		// moving parent.
		if (Dog || Cleaner || Worker) AnimalStartPosX = DogGameObject.transform.localPosition.x;
		if (CarHighWay) CarStartPosX = CarGameObject.transform.localPosition.x;

		
		// The ramp choice is made only when Manager was not assigned in the inspector. It shows
		// FavelaRamp on favela levels and Ramp otherwise.
		if (RampSwitch && Manager == null) 
		{
			Manager = (GameManager)FindObjectOfType(typeof(GameManager));
			
			if (Manager.FavelaLevel) 
			{
				Ramp.SetActive(false);
				FavelaRamp.SetActive(true);
			} else 
			{
				Ramp.SetActive(true);
				FavelaRamp.SetActive(false);
			}
		}
		
	}

	public void OnEnable()
	{
		if (PositionsParent != null) StartCoroutine(RandomSpawn(PositionsParent));
		
		// randomize dog and cleaner
		if (Dog || Cleaner || Worker) {
			// Rerolls the look each time the object is enabled: about 70% dog, 15% cleaner and 15%
			// worker. Exactly one of the three flags is left true, so the branch is entered again
			// on the next enable.
			if (Random.value > 0.7f){
				
				DogMesh.SetActive(false);
				Dog = false;
				
				if (Random.value > 0.5f){
					
					CleanerMesh.SetActive(true);
                    WorkerMesh.SetActive(false);
					Cleaner = true;
                    Worker = false;
					AnimationMesh = CleanerMesh;
					
				} else {
					WorkerMesh.SetActive(true);
                    CleanerMesh.SetActive(false);
					Worker = true;
					Cleaner = false;
                    AnimationMesh = WorkerMesh;
					
				}
				
			} else {
				
				DogMesh.SetActive(true);
				Dog = true;
				
				CleanerMesh.SetActive(false);
                WorkerMesh.SetActive(false);
				Cleaner = false;
                Worker = false;
				
				AnimationMesh = DogAnimationMesh;
			}
		}
		
		if (Dog){
			// The dog gets texture 0 or 1 with equal odds, so DogTextures needs at least two
			// entries.
			DogMesh.GetComponent<Renderer>().material.mainTexture = DogTextures[0];
			
			if (Random.value > 0.5f){
				DogMesh.GetComponent<Renderer>().material.mainTexture = DogTextures[1];
			}
			
		}
		
		if (Trash) {
			// About 30% of the time, a standing cleaner replaces the trash pile.
			if (Random.value > 0.7f){
				TrashGameObject.SetActive(false);
				StandingCleaner.SetActive(true);

			} else {
				TrashGameObject.SetActive(true);
				StandingCleaner.SetActive(false);

			}
		}
		
		if (TreeFall){
			StartCoroutine(ResetTreeAnimation());
			// Leaves are hidden again on reuse; FallTreeAnimation turns them back on.
			ParticlesActivate(false);
		}
		
		if (AnimalObstical) {
            StartCoroutine(ResetAnimalAnimation());
		}
		
		if (Fence) {	
			if (Random.value > 0.5f){
				Fence02.SetActive(true);
			} else {
				Fence02.SetActive(false);
			}
		}
		
		if (CarObstical) {	
			CarLightLeft.SetActive(false);
			CarLightRight.SetActive(false);
			
			
			if (Random.value > 0.5f){
				CloseCargo.SetActive(true);
				OpenCargo.SetActive(false);
			} else {
				OpenCargo.SetActive(true);
				CloseCargo.SetActive(false);
			}
		}
		
		if (CarHighWay) {
			
			// The highway car also starts this reset, though it acts only when AnimalObstical is
			// set.
			StartCoroutine(ResetAnimalAnimation());
			
			// The integer range gives 1, 2 or 3. On a 1, Car01 stays with 70% odds, and with
			// FourCars it is swapped for Car04 half of that time. Otherwise it rerolls to 2 or 3,
			// which the checks below pick up, so Car01 shows about 1/3 × 0.7 ≈ 23% of the time
			// without FourCars.
			CarChoice = Random.Range(1,4);
			
			if (CarChoice == 1) {
				if (Random.value > 0.3f){
					Car01.SetActive(true);
					Car02.SetActive(false);
					Car03.SetActive(false);
					
					if (FourCars) {
						Car04.SetActive(false);
						
						if (Random.value > 0.5f){
							Car04.SetActive(true);
							Car01.SetActive(false);
						}
					}
					
				
				} else {
						CarChoice = Random.Range(2,4);
					}
			}
			
			if (CarChoice == 2) {
				Car02.SetActive(true);
				Car01.SetActive(false);
				Car03.SetActive(false);
				if (FourCars) Car04.SetActive(false);
			}
			
			if (CarChoice == 3) {
				Car03.SetActive(true);
				Car02.SetActive(false);
				Car01.SetActive(false);
				if (FourCars) Car04.SetActive(false);
			}
		
		}
	}
	
	/// <summary>
	/// Toggles the leaf and dust effects together; both fields must be assigned.
	/// </summary>
	public void ParticlesActivate (bool Activition)
	{
		ParticlesLeaves.SetActive(Activition);
		ParticlesDust.SetActive(Activition);
	}

	/// <summary>
	/// Timeline: the stump clip starts, the sound starts at 0.5 s, and particles appear at 0.8 s.
	/// </summary>
	public IEnumerator FallTreeAnimation(){
		if (TreeFall) {
		
			AnimationMesh.GetComponent<Animation>().Play("TreeStump14");
			
			yield return new WaitForSeconds(0.5f);
			StartCoroutine(AudioSoundScript.PlaySound());
			yield return new WaitForSeconds(0.3f);
			
			ParticlesActivate(true);
		}
	}
	
	public IEnumerator ResetTreeAnimation(){
		if (TreeFall) {
			// Rewinding, playing for one frame and stopping leaves the mesh posed at the clip's
			// first frame.
			AnimationMesh.GetComponent<Animation>()["TreeStump14"].time = 0f;
			AnimationMesh.GetComponent<Animation>().Play("TreeStump14");
			yield return null;
			AnimationMesh.GetComponent<Animation>().Stop("TreeStump14");
		}
	}


	public void AnimalAnimation(){
	
		// Cancelling first keeps tweens from a previous call from stacking on the same objects.
		LeanTween.cancel(gameObject);
		if (Stag) LeanTween.cancel(StagGameObject);
		if (Dog || Cleaner || Worker) LeanTween.cancel(DogGameObject);
		if (CarHighWay) LeanTween.cancel(CarGameObject);

	
		if (AnimalObstical){
		
		
			// Stag clips end in an underscore, while dog, cleaner and worker clips do not, so the
			// name is chosen per kind.
			AnimationName = "walk_";
			if (Dog) AnimationName = "walk";
			if (Cleaner ||  Worker) AnimationName = "walk";
			
		AnimationMesh.GetComponent<Animation>().CrossFade(AnimationName,0.4f);
			
			
			if (Stag) {
				if (Random.value > 0.5f){
					// The stag either walks to X −5 over 2–4 s or runs to −8 over 2–3.5 s, with
					// equal odds.
					LeanTween.moveLocalX(StagGameObject, -5, Random.Range(2f,4f)).setEase(LeanTweenType.linear);
					
				} else {
				AnimationMesh.GetComponent<Animation>().CrossFade("run_",0.4f);
					LeanTween.moveLocalX(StagGameObject, -8, Random.Range(2f,3.5f)).setEase(LeanTweenType.linear);
				}
			}
			
			if (Dog) {
				if (Random.value > 0.5f){
					// Walking takes a fixed 8 s to reach −10, and running takes 3.5–4.5 s. The
					// shadow sprite plays animation 0 or 1 to match.
					LeanTween.moveLocalX(DogGameObject, -10, 8).setEase(LeanTweenType.linear);
					DogShadow.PlayAnim(0);	
				} else {
				AnimationMesh.GetComponent<Animation>().CrossFade("run",0.4f);
					LeanTween.moveLocalX(DogGameObject, -10, Random.Range(3.5f,4.5f)).setEase(LeanTweenType.linear);
					DogShadow.PlayAnim(1);
				}
			}

            if (Cleaner || Worker) LeanTween.moveLocalX(DogGameObject, -10, 8).setEase(LeanTweenType.linear);

		}
		
		if (CarObstical) {
			
     	StartCoroutine(AudioSoundScript01.PlaySound());
			
			// Local Y rotation of 0 (within a degree, as the angle read back can be a hair off)
			// marks the left-driving orientation. Any other angle drives right and lights the other side.
			if (Mathf.Abs(Mathf.DeltaAngle(transform.localEulerAngles.y, 0)) < 1) {
				// The integer Random.Range gives −4 or −3 on the left branch and 4, 5 or 6 on the
				// right. The car eases there over 2 s.
				LeanTween.moveLocalX(gameObject, Random.Range(-4,-2), 2).setEase(LeanTweenType.easeOutQuad);
				CarLightLeft.SetActive(true);
				CarLightRight.SetActive(false);
			} else {
				LeanTween.moveLocalX(gameObject, Random.Range(4,7), 2).setEase(LeanTweenType.easeOutQuad);
				CarLightLeft.SetActive(false);
				CarLightRight.SetActive(true);
			}
			
			// Each wheel makes one full turn over 2.2 s, easing out like the car's slide.
			LeanTween.rotateX(Wheel01, 360, 2.2f).setEase(LeanTweenType.easeOutQuad);
			LeanTween.rotateX(Wheel02, 360, 2.2f).setEase(LeanTweenType.easeOutQuad);
			LeanTween.rotateX(Wheel03, 360, 2.2f).setEase(LeanTweenType.easeOutQuad);
			LeanTween.rotateX(Wheel04, 360, 2.2f).setEase(LeanTweenType.easeOutQuad);
			
		}
		
		if (CarHighWay) {
			
			if (RightLane) {
				// The right lane always travels to local X −140. The other lane travels to
				// CarPassDistance, and both take CarPassTime seconds.
				LeanTween.moveLocalX(CarGameObject, -140, CarPassTime).setEase(LeanTweenType.linear);
			} else {
				LeanTween.moveLocalX(CarGameObject, CarPassDistance, CarPassTime).setEase(LeanTweenType.linear);
			}
		}
		

	}
	
	public IEnumerator AnimalAnimationStop(){
		if (AnimalObstical) {
			
			// Tweens are paused, not cancelled, so movement resumes from the same point once the
			// hit clip ends.
			LeanTween.pause(gameObject);
			if (Stag) LeanTween.pause(StagGameObject);
			if (Dog || Cleaner || Worker) LeanTween.pause(DogGameObject);
			
			AnimationName = "getHit_";
			if (Dog) AnimationName = "jump";
			if (Cleaner) AnimationName = "sweep";
			if (Worker) AnimationName = "working";
			
			
			AnimationMesh.GetComponent<Animation>().CrossFade(AnimationName, 0.3f);
			
			// Cleaner and worker reactions play without AudioSoundScript.
			if (!Cleaner && !Worker) StartCoroutine (AudioSoundScript.PlaySound());
			
			// The wait equals the hit clip's length, so the named clip must exist on
			// AnimationMesh.
			yield return new WaitForSeconds(AnimationMesh.GetComponent<Animation>()[AnimationName].length);
			
			LeanTween.resume(gameObject);
			if (Stag) LeanTween.resume(StagGameObject);
			if (Dog || Cleaner || Worker) LeanTween.resume(DogGameObject);
			
			AnimationName = "walk_";
			if (Dog) AnimationName = "walk";
			if (Cleaner || Worker) AnimationName = "walk";
			
			AnimationMesh.GetComponent<Animation>().CrossFade(AnimationName, 0.3f);
			
			
			// After 3 more seconds of walking, the animal snaps back to its start X.
			yield return new WaitForSeconds(3);
			StartCoroutine(ResetAnimalAnimation());
			
			
		}
		
		if (CarObstical || CarHighWay)	{
            StartCoroutine(AudioSoundScript.PlaySound());
        }



	}
	
	public IEnumerator ResetAnimalAnimation(){
		if (AnimalObstical) {
			
			
			// The walk clip is rewound, shown for a frame and stopped, then the idle or work loop
			// plays. Cleaner and worker use their work clips as idle.
			AnimationName = "walk_";
			if (Stag) {
				var position = StagGameObject.transform.localPosition;
				position.x = AnimalStartPosX; 
				StagGameObject.transform.localPosition = position;
			}
			if (Dog || Cleaner || Worker) {
				AnimationName = "walk";
				var position = DogGameObject.transform.localPosition;
				position.x = AnimalStartPosX; 
				DogGameObject.transform.localPosition = position;
			}
            		
			AnimationMesh.GetComponent<Animation>()[AnimationName].time = 0f;
			AnimationMesh.GetComponent<Animation>().CrossFade(AnimationName, 0.3f);
			yield return null;
			AnimationMesh.GetComponent<Animation>().Stop(AnimationName);
			
			AnimationName = "idle1_";
			if (Dog) AnimationName = "idle1";
			if (Cleaner) AnimationName = "sweep";
			if (Worker) AnimationName = "working";
			
			AnimationMesh.GetComponent<Animation>().Play(AnimationName);
		}
		


	}
	
	public IEnumerator ResetCarHighWay(){
		if (CarHighWay) {
			// After a 2 s delay, toggling the object runs OnDisable, which cancels the tween and
			// resets X, and OnEnable, which rerolls the car. It also stops coroutines running on
			// this object and restarts the ones OnEnable launches.
			yield return new WaitForSeconds(2);
			gameObject.SetActive(false);
			LeanTween.cancel(CarGameObject);
			gameObject.SetActive(true);
			var position = CarGameObject.transform.localPosition;
			position.x = CarStartPosX; 
			CarGameObject.transform.localPosition = position;
		}

	}

	public void OnDisable()
	{
		if (CarHighWay) {
			// Returns the highway car to its recorded X so the next enable starts from the same
			// place.
			LeanTween.cancel(CarGameObject);
			var position = CarGameObject.transform.localPosition;
			position.x = CarStartPosX; 
			CarGameObject.transform.localPosition = position;
		}
	}
	
	public void ResetCarHighWayFast(){
		if (CarHighWay) {
			// Same as ResetCarHighWay but without the 2 s delay.
			gameObject.SetActive(false);
			LeanTween.cancel(CarGameObject);
			gameObject.SetActive(true);
			var position = CarGameObject.transform.localPosition;
			position.x = CarStartPosX; 
			CarGameObject.transform.localPosition = position;
		}
	}
	
	public void StopCarHighWay(){

	}
	
	public void Main () {

	}
}
