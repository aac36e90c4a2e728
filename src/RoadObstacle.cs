/*
 * Runs a pooled road obstacle: each time it is enabled it rolls random variants (spawn point, dog
 * texture, second fence, open or closed cargo) and rewinds tree or animal animations, and later
 * calls play its motion, sound and particles. OnEnable starts RandomSpawn, which waits half a
 * second and moves the object onto a random child of PositionsParent. AnimalAnimation starts
 * LeanTween moves for animals and cars, AnimalAnimationStop pauses them for a hit reaction and
 * then rewinds, and FallTreeAnimation plays the tree fall. The bool flags pick which branches run,
 * and Dog, AnimalObstical and the car flags can combine. Unspawn and UnspawnObsticalNow hand the
 * transform to the pool named PoolName.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class RoadObstacle : MonoBehaviour
{
    private GameManager manager;
    public Transform[] SpawnPointsArray;
    public Transform Position;
    public int SpawnLength;
    public int SpawnPick;
    public bool FixedObsticle;
    public GameObject PositionsParent;
    public bool Tree;
    public bool Fence;
    public GameObject Fence02;
    public bool TreeFall;
    public bool AnimalObstical;
    public bool CarObstical;
    public bool CarHighWay;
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
    public PackedSprite DogShadow;
    public Texture[] DogTextures;
    /// <summary>
    /// Shared clip name that several methods overwrite in turn. AnimalAnimationStop reads the clip
    /// length under this name right after setting it, so the set must come before the lookup.
    /// </summary>
    public string AnimationName;
    public bool Difficulty01;
    public bool Difficulty02;
    public bool Difficulty03;
    public bool Difficulty04;
    public Transform DespawnParent;
    private Transform myTransform;
    public Transform target;
    public string PoolName;
    public bool UnspawnObsticalTrue;
    public float ColorDog;
    public GameObject ParticlesLeaves;
    public GameObject ParticlesDust;
    public GameObject AnimationMesh;
    public AudioSound AudioSoundScript;
    public AudioSound AudioSoundScript01;
    /// <summary>
    /// Captured once in Start. ResetAnimalAnimation puts the dog's local X back to this value. When
    /// both AnimalObstical and Dog are set, the dog's X overwrites the animal's.
    /// </summary>
    public float AnimalStartPosX;
    
    public virtual void Awake()
    {
        myTransform = transform;
        // Runs as a coroutine so the lookup can be put off by a random delay.
        StartCoroutine_Auto(FindDespawnParent());
    }
    
    public virtual IEnumerator FindDespawnParent()
    {
        // Searches only when nothing is assigned and a tagged object exists. It waits between 0
        // and 1 second, which spreads out the searches of many obstacles enabled together, then
        // looks the tag up again.
        if (DespawnParent == null && GameObject.FindWithTag("DespawnParent"))
        {
            yield return new WaitForSeconds(UnityEngine.Random.value);
            DespawnParent = GameObject.FindWithTag("DespawnParent").transform;
        }
    }
    
    public virtual IEnumerator RandomSpawn(GameObject SpawnPointsParent)
    {
        yield return new WaitForSeconds(0.5f);
        // After the half-second wait the object moves only if it is still active in the hierarchy.
        if (gameObject.activeInHierarchy)
        {
            // The array is rebuilt from the parent's current children on every enable. The parent
            // needs at least one child, because an empty array leaves index 0 with nothing to
            // read.
            SpawnPointsArray = new Transform[SpawnPointsParent.transform.childCount];
            for (int spawnIndex = 0; spawnIndex < SpawnPointsParent.transform.childCount; spawnIndex++)
                SpawnPointsArray[spawnIndex] = SpawnPointsParent.transform.GetChild(spawnIndex).transform;
            SpawnLength = SpawnPointsArray.Length;
            // The integer Range excludes its upper bound, so with 3 children SpawnPick is 0, 1 or
            // 2.
            SpawnPick = UnityEngine.Random.Range(0, SpawnLength);
            Position = SpawnPointsArray[SpawnPick];
            myTransform.position = Position.transform.position;
        }
    }
    
    public virtual void Unspawn()
    {
        // Fixed obstacles stay in the scene when Unspawn is called. UnspawnObstical despawns them
        // anyway.
        if (!FixedObsticle)
            PoolManager.Pools[PoolName].Despawn(myTransform, DespawnParent);
    }
    
    public virtual void UnspawnObstical()
    {
        StartCoroutine_Auto(UnspawnObsticalNow());
    }
    
    public virtual IEnumerator UnspawnObsticalNow()
    {
        // Waits one frame before despawning.
        yield return null;
        PoolManager.Pools[PoolName].Despawn(myTransform, DespawnParent);
    }
    
    public virtual void LookAtTarget()
    {
        transform.LookAt(target);
    }
    
    /// <summary>
    /// Start runs only once, so every later re-enable rewinds to the X seen the first time.
    /// </summary>
    public virtual void Start()
    {
        if (AnimalObstical)
            AnimalStartPosX = gameObject.transform.localPosition.x;
        if (Dog)
            AnimalStartPosX = DogGameObject.transform.localPosition.x;
    }
    
    public virtual void OnEnable()
    {
        if (PositionsParent != null)
            StartCoroutine_Auto(RandomSpawn(PositionsParent));
        if (Dog)
        {
            // Texture 0 is set first so a reused dog never keeps the previous roll. Then there is
            // roughly an even chance of texture 1, so DogTextures needs at least two entries.
            DogMesh.GetComponent<Renderer>().material.mainTexture = DogTextures[0];
            if (UnityEngine.Random.value > 0.5f)
                DogMesh.GetComponent<Renderer>().material.mainTexture = DogTextures[1];
        }
        if (TreeFall)
        {
            // Rewinds the fall and hides the leaf and dust particles, which FallTreeAnimation
            // turns back on.
            StartCoroutine_Auto(ResetTreeAnimation());
            ParticlesActivate(false);
        }
        if (AnimalObstical)
            StartCoroutine_Auto(ResetAnimalAnimation());
        if (Fence)
        {
            if (UnityEngine.Random.value > 0.5f)
                Fence02.SetActive(true);
            else
                Fence02.SetActive(false);
        }
        if (CarObstical)
        {
            // Both lights stay off until AnimalAnimation lights the one matching the travel
            // direction.
            CarLightLeft.SetActive(false);
            CarLightRight.SetActive(false);
            if (UnityEngine.Random.value > 0.5f)
            {
                CloseCargo.SetActive(true);
                OpenCargo.SetActive(false);
            }
            else
            {
                OpenCargo.SetActive(true);
                CloseCargo.SetActive(false);
            }
        }
    }
    
    public virtual void ParticlesActivate(bool Activition)
    {
        ParticlesLeaves.SetActive(Activition);
        ParticlesDust.SetActive(Activition);
    }
    
    /// <summary>
    /// Timing: the clip starts at 0 s, the sound at 0.5 s and the particles at 0.8 s.
    /// </summary>
    public virtual IEnumerator FallTreeAnimation()
    {
        if (TreeFall)
        {
            AnimationMesh.GetComponent<Animation>().Play("TreeStump14");
            yield return new WaitForSeconds(0.5f);
            StartCoroutine_Auto(AudioSoundScript.PlaySound());
            yield return new WaitForSeconds(0.3f);
            ParticlesActivate(true);
        }
    }
    
    public virtual IEnumerator ResetTreeAnimation()
    {
        if (TreeFall)
        {
            // Playing from time 0 for a single frame and then stopping leaves the mesh posed at
            // the start of the clip, not at the end of the last fall.
            AnimationMesh
                .GetComponent<Animation>()["TreeStump14"]
                .time = 0f;
            AnimationMesh.GetComponent<Animation>().Play("TreeStump14");
            yield return null;
            AnimationMesh.GetComponent<Animation>().Stop("TreeStump14");
        }
    }
    
    public virtual void AnimalAnimation()
    {
        // Cancels every tween on this object and the dog's body first so a second trigger does not
        // stack a new move on top of a running one.
        LeanTween.cancel(gameObject);
        if (Dog)
            LeanTween.cancel(DogGameObject);
        if (AnimalObstical)
        {
            // Non-dog clips use names with a trailing underscore. Dog clips use names without it.
            AnimationName = "walk_";
            if (Dog)
                AnimationName = "walk";
            AnimationMesh.GetComponent<Animation>().CrossFade(AnimationName, 0.4f);
            // A non-dog animal facing Y≈0 walks to local X -5, and any other facing walks to +5,
            // over 4 s. For example, a Y read back as 359.6 gives a DeltaAngle of 0.4, which is
            // under 1, so it walks to -5.
            if (!Dog)
                if (Mathf.Abs(Mathf.DeltaAngle(transform.localEulerAngles.y, 0)) < 1)
                    LeanTween.moveLocalX(gameObject, -5, 4f).setEase(LeanTweenType.linear);
                else
                    LeanTween.moveLocalX(gameObject, 5, 4f).setEase(LeanTweenType.linear);
            if (Dog)
                if (UnityEngine.Random.value > 0.5f)
                {
                    LeanTween.moveLocalX(DogGameObject, -10, 8f).setEase(LeanTweenType.linear);
                    DogShadow.PlayAnim(0);
                }
                else
                {
                    AnimationMesh.GetComponent<Animation>().CrossFade("run", 0.4f);
                    LeanTween.moveLocalX(DogGameObject, -10, 4f).setEase(LeanTweenType.linear);
                    DogShadow.PlayAnim(1);
                }
        }
        if (CarObstical)
        {
            // A car at Y≈0 slides to a random local X of -4 or -3, because the upper bound of the
            // integer Range is excluded. Any other facing slides it to 4, 5 or 6.
            if (Mathf.Abs(Mathf.DeltaAngle(transform.localEulerAngles.y, 0)) < 1)
            {
                LeanTween
                    .moveLocalX(gameObject, UnityEngine.Random.Range(-4, -2), 2f)
                    .setEase(LeanTweenType.easeOutQuad);
                CarLightLeft.SetActive(true);
                CarLightRight.SetActive(false);
            }
            else
            {
                LeanTween
                    .moveLocalX(gameObject, UnityEngine.Random.Range(4, 7), 2f)
                    .setEase(LeanTweenType.easeOutQuad);
                CarLightLeft.SetActive(false);
                CarLightRight.SetActive(true);
            }
            StartCoroutine_Auto(AudioSoundScript01.PlaySound());
            // All four wheels spin to 360° over 2.2 s with the same ease as the body move.
            LeanTween.rotateX(Wheel01, 360, 2.2f).setEase(LeanTweenType.easeOutQuad);
            LeanTween.rotateX(Wheel02, 360, 2.2f).setEase(LeanTweenType.easeOutQuad);
            LeanTween.rotateX(Wheel03, 360, 2.2f).setEase(LeanTweenType.easeOutQuad);
            LeanTween.rotateX(Wheel04, 360, 2.2f).setEase(LeanTweenType.easeOutQuad);
        }
        if (CarHighWay)
        {
            // Only a Y angle of 90 (within a degree, as the angle read back can be a hair off) drives
            // toward Z 65; every other angle drives toward -65.
            if (Mathf.Abs(Mathf.DeltaAngle(transform.localEulerAngles.y, 90)) < 1)
            {
                LeanTween
                    .moveLocalZ(gameObject, 65, 5f)
                    .setEase(LeanTweenType.easeOutQuad);
                CarLightLeft.SetActive(true);
                CarLightRight.SetActive(false);
            }
            else
            {
                LeanTween
                    .moveLocalZ(gameObject, -65, 5f)
                    .setEase(LeanTweenType.easeOutQuad);
                CarLightLeft.SetActive(false);
                CarLightRight.SetActive(true);
            }
            StartCoroutine_Auto(AudioSoundScript01.PlaySound());
            LeanTween.rotateX(Wheel01, 360, 2.2f).setEase(LeanTweenType.easeOutQuad);
            LeanTween.rotateX(Wheel02, 360, 2.2f).setEase(LeanTweenType.easeOutQuad);
            LeanTween.rotateX(Wheel03, 360, 2.2f).setEase(LeanTweenType.easeOutQuad);
            LeanTween.rotateX(Wheel04, 360, 2.2f).setEase(LeanTweenType.easeOutQuad);
        }
    }
    
    public virtual IEnumerator AnimalAnimationStop()
    {
        if (AnimalObstical)
        {
            // Pausing instead of cancelling lets the walk go on from where it stopped once the hit
            // clip ends.
            LeanTween.pause(gameObject);
            if (Dog)
                LeanTween.pause(DogGameObject);
            AnimationName = "getHit_";
            if (Dog)
                AnimationName = "jump";
            AnimationMesh.GetComponent<Animation>().CrossFade(AnimationName, 0.3f);
            StartCoroutine_Auto(AudioSoundScript.PlaySound());
            // The wait lasts the full length of the hit or jump clip, so the walk resumes only
            // after the reaction has played.
            yield return new WaitForSeconds(AnimationMesh.GetComponent<Animation>()[AnimationName].length);
            LeanTween.resume(gameObject);
            if (Dog)
                LeanTween.resume(DogGameObject);
            AnimationName = "walk_";
            if (Dog)
                AnimationName = "walk";
            AnimationMesh.GetComponent<Animation>().CrossFade(AnimationName, 0.3f);
            // After 3 s of walking the animal is rewound to idle. For a dog this also snaps it
            // back to AnimalStartPosX.
            yield return new WaitForSeconds(3f);
            StartCoroutine_Auto(ResetAnimalAnimation());
        }
        // Cars only play the hit sound, with no pause or reset.
        if (CarObstical || CarHighWay)
            StartCoroutine_Auto(AudioSoundScript.PlaySound());
    }
    
    public virtual IEnumerator ResetAnimalAnimation()
    {
        if (AnimalObstical)
        {
            AnimationName = "walk_";
            if (Dog)
            {
                AnimationName = "walk";
                // localPosition hands back a copy, so the X is changed on a local value and then
                // assigned back.
                Vector3 dogPosition = DogGameObject.transform.localPosition;
                dogPosition.x = AnimalStartPosX;
                DogGameObject.transform.localPosition = dogPosition;
            }
            // The same one-frame rewind as the tree, after which the idle clip plays.
            AnimationMesh.GetComponent<Animation>()[AnimationName].time = 0f;
            AnimationMesh.GetComponent<Animation>().CrossFade(AnimationName, 0.3f);
            yield return null;
            AnimationMesh.GetComponent<Animation>().Stop(AnimationName);
            AnimationName = "idle1_";
            if (Dog)
                AnimationName = "idle1";
            AnimationMesh.GetComponent<Animation>().Play(AnimationName);
        }
    }
}
