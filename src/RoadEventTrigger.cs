/*
 * Lets a road piece react when a collider tagged "Player" enters it, using inspector booleans to
 * choose the reactions. Entry starts the TriggerEnter coroutine. It looks up the path manager and
 * game manager if they are missing. If the run is still live, it checks every enabled flag in a
 * fixed order: crashes, tutorial prompts, lane layout, tunnel and bridge state, sounds, ramps,
 * camera tilt, obstacles, perk pickups, speed and tilt. Flags are independent, so one trigger can
 * fire several reactions. The three Ramp methods let other code switch this trigger's lane mode
 * before the player reaches it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RoadEventTrigger : MonoBehaviour
{
    /// <summary>
    /// Lane-layout flags, each mapped to its own PathManagerMy call when the player enters.
    /// </summary>
    public bool OneLane, TwoLanesLeft, TwoLanesRight, AllLanes, CrossSection, CrossSectionSingle; 
    public bool SingleConnector, CrossSectionSingleLeft, CrossSectionSingleRight, CrossSectionTrue;
    public int PathNumber; // need to save path number for single lane connectors
    public bool Tunnel, InTunnel, OutOfTunnel, DesertGap, Bridge, BridgeFall, BridgeFallEdge;
    /// <summary>
    /// Needed only when BridgeFall is set; its collapse coroutine is started on entry.
    /// </summary>
    public GapBridgePosition BridgeFallScript;
    public bool BridgeSoundOn, BridgeSoundOff, OnRampFloorTrue, OnRampFloorFalse, StairsCamShake, JumpRamp;
    /// <summary>
    /// Passed straight to PManager.RampJump when JumpRamp is set.
    /// </summary>
    public float JumpForce = 0.4f;
    public bool BigSloapJump;
    /// <summary>
    /// Shared by SpeedFast and SpeedSlow as the argument to the speed change.
    /// </summary>
    public float SloapSpeed;
    public bool SpeedFast, SpeedNormal, SpeedSlow;
    /// <summary>
    /// Can be assigned in the inspector; otherwise both references are found at runtime on first
    /// entry.
    /// </summary>
    public PathManagerMy PManager;
    public GameManager Manager;
    public bool CamTilt, CamTiltDesertSloap, CamTiltDesertSloapFirstPerson, CamTiltDesertSloapEnd;
    /// <summary>
    /// Passed to the desert slope camera methods, which only run when CamTilt is also set.
    /// </summary>
    public int SloapSize;
    public float CamTiltSloap;
    public bool GoldBar, PerkMagnet, PerkShield, PerkInvesibilty, PerkBoost, PerkCoinDoubler;
    /// <summary>
    /// RampColiider, FenceCollider and the other crash flags only act when Coliider is also true.
    /// </summary>
    public bool RotateTrue, Coliider, FenceCollider, TreeCollider,TreeFloorCollider,TreeFallCollider
        , RampColiider, FallCollider, AnimalObsticalCollider, TunnelRocks;
    public bool TreeFall, AnimalObstical, CarHighWayReset;

    /// <summary>
    /// Used by TreeFall, AnimalObstical and AnimalObsticalCollider, so it must be assigned for any
    /// of those.
    /// </summary>
    public ObsticleTrigger FallTreeScript;
    public bool TriggerTilt;
    public int TiltDirection;
    // Tutorial
    public bool TutorialSwipeSides, TutorialSwipeUp, TutorialSwipeDown, TutorialSwipeTrick,TutorialGreat;

    /// <summary>
    /// Gates the Ramp methods below; with it false they leave the lane flags untouched.
    /// </summary>
    public bool RampLaneTrigger;

    
    /// <summary>
    /// Unity calls this only if this object's collider is a trigger. Running the work as a
    /// coroutine lets the cross-section waits pause it without stalling the frame.
    /// </summary>
    public void OnTriggerEnter(Collider collision) // when something collides, it will trigger this
    {
        if (collision.gameObject.tag == "Player") // if hits player
            StartCoroutine( TriggerEnter());
    }
    
    public  IEnumerator TriggerEnter()
    {
        // Both lookups happen together and only while PManager is unset and this object is active.
        if (PManager == null && gameObject.activeInHierarchy) // get instance of PManager if no instance
        {

            PManager = (PathManagerMy)FindObjectOfType(typeof(PathManagerMy));
            Manager = (GameManager)FindObjectOfType(typeof(GameManager));

        }
        // While the game is over or FromSaveMe is set, the trigger does nothing at all.
        if (Manager.GameOverTrue == false && PManager.FromSaveMe == false)
        {
            if (Coliider == true)
            {



                // A ramp crash ends the run even when PManager.StopColliding is true; the crashes
                // below respect it.
                if (RampColiider == true)
                    StartCoroutine(Manager.GameOver("RampCrash"));



                if (PManager.StopColliding == false)
                {
                    if (FenceCollider == true)
                        StartCoroutine(Manager.GameOver("Fence"));

                    if (TreeCollider == true)
                        StartCoroutine(Manager.GameOver("Tree"));
                    if (TreeFloorCollider == true)
                        StartCoroutine(Manager.GameOver("TreeFloor"));
                    if (TreeFallCollider == true)
                        StartCoroutine(Manager.GameOver("TreeFall"));
                    if (FallCollider == true)
                        StartCoroutine(Manager.GameOver("Fall Crash"));
                    if (TunnelRocks == true)
                        StartCoroutine(Manager.GameOver("RocksCrash"));
                    if (AnimalObsticalCollider == true)
                    {
                        StartCoroutine(Manager.GameOver("Animal"));
                        // Also stops the animal's animation, so the animal does not keep moving
                        // after the crash.
                        StartCoroutine(FallTreeScript.AnimalAnimationStop());
                    }
                }

            }

            // Only the sideways prompt is a plain call; the other tutorial steps run as
            // coroutines.
            if (TutorialSwipeSides == true)
                Manager.TutorialSwipeSides();
            if (TutorialSwipeUp == true)
                StartCoroutine(Manager.TutorialSwipeUp());

            if (TutorialSwipeDown == true)
                StartCoroutine(Manager.TutorialSwipeDown());

            if (TutorialSwipeTrick == true)
                StartCoroutine(Manager.TutorialSwipeTrick());
            if (TutorialGreat == true)
                StartCoroutine(Manager.TutorialEndGreat());
            // Each enabled lane flag fires its own call in this order, so a trigger with several
            // set makes several calls.
            if (AllLanes == true)
                PManager.AllLanes();
            if (OneLane == true)
                PManager.OneLane(true);
            if (TwoLanesLeft == true)
                PManager.TwoLanesLeftOnly(true);
            if (TwoLanesRight == true)
                PManager.TwoLanesRightOnly(true);
            if (CrossSection == true)
                PManager.SplitRoad();
            if (CrossSectionSingle == true)
                StartCoroutine(PManager.SplitRoadSingle());
            // Chooses the new layout from the current path. On path 1 or 2 only the right two
            // lanes stay open. On path 3 the road narrows to one lane and starts a single split.
            // The path is then copied into PathNumber.
            if (CrossSectionSingleLeft == true) // to go to right path
            { if (CrossSectionTrue == false)
                {
                    CrossSectionTrue = true;

                if (PManager.PathNumber == 1)
                    PManager.TwoLanesRightOnly(true);
                if (PManager.PathNumber == 2)
                    PManager.TwoLanesRightOnly(true);
                if (PManager.PathNumber == 3)
                {
                    PManager.OneLane(true);
                        StartCoroutine(PManager.SplitRoadSingle());
                    }
                    PathNumber = PManager.PathNumber;
                }                
                // This yield pauses the whole coroutine, so every check after this block runs 0.5
                // s later.
                yield return new WaitForSeconds(0.5f);
                CrossSectionTrue = false;
            }// for switch
            // Mirror of the left case: path 1 narrows to one lane with a single split, paths 2 and
            // 3 keep only the left two lanes.
            if (CrossSectionSingleRight == true) // to go to left path
            {
                if (CrossSectionTrue == false)
                {
                    CrossSectionTrue = true;

                    if (PManager.PathNumber == 1)
                    {
                        PManager.OneLane(true);
                        StartCoroutine(PManager.SplitRoadSingle());

                    }
                    if (PManager.PathNumber == 2)
                        PManager.TwoLanesLeftOnly(true);
                    if (PManager.PathNumber == 3)
                        PManager.TwoLanesLeftOnly(true);
                    PathNumber = PManager.PathNumber;
                }
                // Adds another 0.5 s delay to the remaining checks. A trigger with both single
                // cross-section flags set waits 1 s before the checks below.
                yield return new WaitForSeconds(0.5f);
                CrossSectionTrue = false;
            }

            if (SingleConnector == true) // to go back to the main path
                PManager.SingleConnector();

            if (InTunnel == true)
                PManager.InTunnelRoadTrue();
            if (OutOfTunnel == true)
                PManager.InTunnelRoadFalse();
            // A bridge trigger always ends the run. The edge flag picks the crash name and the
            // splash argument, 1 instead of 0.5f.
            if (Bridge == true)
            {
                if (BridgeFallEdge == false)
                {
                    StartCoroutine(Manager.GameOver("Fall"));
                    // A desert gap gets the fall crash but no water splash.
                    if(DesertGap==false)
                    StartCoroutine(PManager.WaterSplashSound(0.5f));
                }

                if (BridgeFallEdge == true)
                {
                    StartCoroutine(Manager.GameOver("BridgeFall"));
                    StartCoroutine(PManager.WaterSplashSound(1));
                }
            }
            if (BridgeFall == true)
                StartCoroutine(BridgeFallScript.BridgeColapse());

            if (BridgeSoundOn == true)
            {
                // The wood-sound flag is set before the sound call and cleared again when the
                // pedaling sound resumes.
                PManager.PlayOnWoodSoundTrue = true;
                PManager.PlayOnWoodSound();
            }
            if (BridgeSoundOff == true)
            {
                PManager.PlayOnWoodSoundTrue = false;
                PManager.PlayPedalingSound();
            }
            if (OnRampFloorTrue == true)
                PManager.OnRampFloor();
            if (OnRampFloorFalse == true)
                StartCoroutine(PManager.OnRampFloorFalse());
            if (StairsCamShake == true)
                StartCoroutine(PManager.CamShakeStairs());
            if (JumpRamp == true)
            {
                // BigSloap is set before RampJump starts so the jump can read it; this trigger
                // never clears it.
                if (BigSloapJump == true) // so it can have a diferent jump
                    PManager.BigSloap = true;
                StartCoroutine(PManager.RampJump(JumpForce));
            }
            // The three desert slope flags are nested here, so they have no effect unless CamTilt
            // is true.
            if (CamTilt == true)
            {
                StartCoroutine(PManager.CamTilt(CamTiltSloap));
                if (CamTiltDesertSloap == true)                                                          // for hill size
                {
                    PManager.CamToBigSloapPosDesert(SloapSize);
                }
                if (CamTiltDesertSloapFirstPerson == true)
                {
                    PManager.CamToBigSloapPosDesertFirstPerson(SloapSize);
                }
                if (CamTiltDesertSloapEnd == true)
                {
                    PManager.EndDesertSloap();
                }
            }

            if (TreeFall == true)
            {
                StartCoroutine(FallTreeScript.FallTreeAnimation());
            }
            if (AnimalObstical == true)
            {
                FallTreeScript.AnimalAnimation();
            }


            // perk triggers
            if (GoldBar == true)
            {
                Manager.GoldPickUp();
                PManager.PlayPerkPickUpSoundGold();
                BroadcastMessage("Unspawn", SendMessageOptions.DontRequireReceiver);
            }
            if (PerkMagnet == true)
            {
                Manager.PerkMagnetOnActivate();
                PManager.PlayPerkPickUpSound();
                BroadcastMessage("Unspawn", SendMessageOptions.DontRequireReceiver);
            }
            if (PerkShield == true)
            {
                if (PManager.PerkActive == false)
                {
                    Manager.PerkShieldOnActivate();
                    PManager.PlayPerkPickUpSound();
                }
                BroadcastMessage("Unspawn", SendMessageOptions.DontRequireReceiver);
            }
            if (PerkInvesibilty == true)
            {
                if (PManager.PerkActive == false)
                {
                    Manager.PerkInvesibiltyOnActivate();
                    PManager.PlayPerkPickUpSound();
                }
                BroadcastMessage("Unspawn", SendMessageOptions.DontRequireReceiver);
            }
            if (PerkBoost == true)
            {
                if (PManager.PerkActive == false)
                {
                    Manager.PerkBoostOnActivate();
                    PManager.PlayPerkPickUpSound();
                }
                BroadcastMessage("Unspawn", SendMessageOptions.DontRequireReceiver);
            }
            if (PerkCoinDoubler == true)
            {
                if (PManager.PerkActive == false)
                {
                    PManager.PlayPerkPickUpSound();
                    Manager.PerkCoinDoublerOnActivate();

                }
                BroadcastMessage("Unspawn", SendMessageOptions.DontRequireReceiver);
            }

            // reset speed
            if (SpeedFast == true)
                PManager.SpeedFaster(SloapSpeed);
            if (SpeedNormal == true)
            {
                StartCoroutine(PManager.SpeedNormaler());
            }
            if (SpeedSlow == true)
            {
                PManager.Speedslower(SloapSpeed);
            }

            // TiltDirection is passed through as-is to the tilt animation.
            if (TriggerTilt == true)//direction
                StartCoroutine(PManager.TiltAnimation(TiltDirection));
        }
    }
    
    /// <summary>
    /// Leaves exactly one of the three lane flags set, here left-two. AllLanes is not touched. The
    /// choice takes effect the next time the player enters.
    /// </summary>
    public void RampTwoLanesLeft()
    {
        
        if (RampLaneTrigger == true)
        {
            TwoLanesLeft = true;
            OneLane = false;
            TwoLanesRight = false;
        }
    }

    /// <summary>
    /// Same rule as above, leaving only OneLane set.
    /// </summary>
    public void RampMidOneLane()
    {       
        if (RampLaneTrigger == true)
        {
            TwoLanesLeft = false;
            OneLane = true;
            TwoLanesRight = false;
        }
    }

    /// <summary>
    /// Same rule, leaving only TwoLanesRight set.
    /// </summary>
    public void RampTwoLanesRight()
    {
        if (RampLaneTrigger == true)
        {
            TwoLanesLeft = false;
            OneLane = false;
            TwoLanesRight = true;
        }
    }
}
