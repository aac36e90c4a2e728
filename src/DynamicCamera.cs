using UnityEngine;

/*  class DynamicCamera
 *  
 *  This class is a 3rd person camera designed for adaptive supervision of an arbitrary number of entities. This camera has a primary
 *  target, which provides the position and rotation info needed to place the camera.
 *  
 *  The camera modes are listed in the CameraMode enum. For most modes, the camera acts as if there is an invisible cone, where the vertex
 *  of the cone is at the target, the axis of revolution of the cone is the vector corresponding to the mode, the cross section of the cone
 *  at its maximum height is a circle at the location of the camera, and the altitude of the cone is the ideal distance + or - the derivation,
 *  corresponding to how close or how far away from the target you are. The one exception is the Velocity Tracking mode, where the target's velocity
 *  vector is added to the cone.
 * 
 *  Most CameraModes are self explanatory, however ManualAbsolute deserves special attention. ManualAbsolute places the camera based on a unit vector
 *  you enter in the Mode Settings struct. Please note that no two axes may both be set to be non-zero.
 */

public class DynamicCamera : MonoBehaviour
{
    public enum CameraMode      //A list of the camera modes
    {
        VelocityTracking,
        TargetTracking,
        Down,
        Up,
        Right,
        Left,
        Forward,
        Back,
        Overhead,
        Beneath,
        ManualAbsolute,
        ManualRelative,
    };

    public enum MoveMode        //A list of the movement modes
    {
        Instant,
        Linear,
        Angular,
    };

    public enum RotationMode    //A list of the rotational modes
    {
        Instant,
        Interpolated,
    };

    //Special settings for the camera modes
    [System.Serializable] public class ModeSettings
    {
        public Transform trackingTarget = null;                 //Only used if TargetTracking cameraMode is set
        public CameraMode cameraMode = CameraMode.Forward;      //The current camera mode
        public bool targetInFrame = true;                       //Should the target be in frame if possible in non-tracking modes?
        public Vector3 manualAngle = Vector3.forward;                //Only used if ManualAbsolute mode is set
    };

    //Controls how the camera behaves
    [System.Serializable] public class MoveSettings
    {
        public float minimumDistance;                           //lowerDerivation + idealDistance, updated after each fixed update with accurate value
        public float maximumDistance;                           //upperDerivation + idealDistance, updated after each fixed update with accurate value
        public MoveMode movementMode = MoveMode.Angular;        //The current move mode
        public float idealDistance = 10f;                       //Desired distance the camera should be from target if possible
        public float lowerDerivation = 2.5f;                    //How close can the camera get to target before other approach methods are invoked?
        public float upperDerivation = 5f;                      //How far can the camera get away from the target before other approach methods are invoked?
        public float moveSpeed = 1f;                            //How fast the camera moves
        public RotationMode rotationMode = RotationMode.Interpolated;   //The current rotation mode
        public float rotationSpeed = 1f;                        //How fast the camera rotates
    };

    public Transform mainTarget;                //Primary target of the DynamicCamera
    public ModeSettings modeSettings;           //Special settings for the different modes
    public MoveSettings movementSettings;       //Settings for movement through scene
    private Vector3 idealPosition;              //Position camera wants to be in, continuously updated
    private Vector3 relativeManual;             //Internal use only for manual relative
    private bool runtime;                       //Is the game at this object running

    /// <summary>
    /// Runs once before the first FixedUpdate; a missing target only logs here, and FixedUpdate
    /// keeps skipping until one is set.
    /// </summary>
    void Start()
    {
        if (mainTarget == null)
            Debug.Log("Warning: No target is set for the camera to follow. The camera will inactive until this is set.");

        // Once this is true, OnDrawGizmos stops placing the camera and LookAtTarget starts easing
        // rotation instead of snapping it.
        runtime = true;
    }

    void FixedUpdate()                                  //fixed update rate based on physics engine, standard in Unity
    {                                                   //Should not be distributed by Time.deltaTime, as FPS is commonly goes above 60
        if (mainTarget == null) return;                 //Must have a target to look at
        // This branch only logs and returns; mainTarget is left as it is.
        if (mainTarget == this.transform)               //DynamicCamera cannot look at itself
        {                                               //Continue on even if broken so inspector does not also break
            Debug.Log("Warning: The camera can not look at itself. Resetting Main Target to null");
            return;
        }
        // Must run before the mode switch so every placement function sees a non-negative ideal
        // distance and a lower derivation no larger than it.
        SetVariables();                                 //Keep all variables within set bounds

        switch (modeSettings.cameraMode)            //Find where the camera should be positioned
        {
            case CameraMode.ManualAbsolute:
                {
                    Manual();
                    break;
                }
            case CameraMode.ManualRelative:
                {
                    ManualRelative();
                    break;
                }
            case CameraMode.Overhead:
                {
                    DownForward();
                    break;
                }
            case CameraMode.Beneath:
                {
                    UpForward();
                    break;
                }
            case CameraMode.Forward:
                {
                    Forward();
                    break;
                }
            case CameraMode.Back:
                {
                    Backward();
                    break;
                }
            case CameraMode.Right:
                {
                    Right();
                    break;
                }
            case CameraMode.Left:
                {
                    Left();
                    break;
                }
            case CameraMode.Up:
                {
                    Up();
                    break;
                }
            case CameraMode.Down:
                {
                    Down();
                    break;
                }
            case CameraMode.VelocityTracking:
                {
                    VelocityFollow();
                    break;
                }
            case CameraMode.TargetTracking:
                {
                    Tracking();
                    break;
                }
            default:
                break;
        }
        // Position first, then rotation, because LookAtTarget aims from the camera's updated
        // position.
        Approach();                                 //Move the camera to that spot
        LookAtTarget();                             //Set the rotation of the camera in the same frame

        /*
        Design principle: Free floating on fixed update rate, but camera rotation is always updated before rendering.
        Position is continuously updated on fixed update rate using rigidbody if it exists, but rendering will occcur on a framerate independent basis.
        Unity is only capable of acting in this manner due to parametric representations of positions.
        */
    }

    private void SetVariables()         //Handles the edge cases of variables in inspector: Makes sure no part of camera code becomes divergent
    {                                   //Prints a warning message each time member variables are set to bounds
        if (GetMovementSpeed() < 0f)
        {
            SetMovementSpeed(0f);
            Debug.Log("Warning: Found movement speed below zero. Resetting to zero.");
        }
        if (GetIdealDistance() < 0f)
        {
            SetIdealDistance(0f);
            Debug.Log("Warning: Found idealDistance of less than zero. Resetting to zero.");
        }
        if (GetUpperDerivation() < 0f)
        {
            SetUpperDerivation(0f);
            Debug.Log("Warning: Upper derivation is negative. Resetting to zero.");
        }
        if (GetLowerDerivation() < 0f)
        {
            SetLowerDerivation(0f);
            Debug.Log("Warning: Lower derivation is negative. resetting to zero.");
        }
        // Kept no larger than idealDistance so the minimum distance never goes below zero.
        if (GetLowerDerivation() > GetIdealDistance())
        {
            SetLowerDerivation(GetIdealDistance());
            Debug.Log("Warning: Lower derivation larger than ideal distance. Resetting to equal ideal distance.");
        }

        // Derived values only; movement reads idealDistance and the derivations directly. Example:
        // ideal 10, lower 2.5, upper 5 gives a band from 7.5 to 15.
        movementSettings.minimumDistance = GetIdealDistance() - GetLowerDerivation();   //Essentially a caching
        movementSettings.maximumDistance = GetIdealDistance() + GetUpperDerivation();   //for debugging

    }

    private void LookAtTarget()         //Points camera approprately. Must be called after position is already updated
    {
        // Fallback kept when the mode has no case below, so the camera looks along world forward.
        Quaternion idealRotation = Quaternion.LookRotation(Vector3.forward, Vector3.up);    //Set initially to use

        // When the camera sits on the target the forward vector would be zero, which LookRotation
        // cannot use, so the per-mode direction is used instead.
        if (GetTargetInFrame() && transform.position != mainTarget.position)  //If target should be in frame and the target is not dead in the center,
        {                                   //Find the ideal rotation to keep target in frame
            Vector3 upHint = mainTarget.up;
            Vector3 forward = mainTarget.position - transform.position;             //The vector from the transform to the target is where the camera wants to point,
            // Adding forward to the target's up gives an up hint never parallel to forward unless
            // target up points straight back along it.
            upHint = forward + upHint;          //and the upwards direction of the camera should be as close to target up as possible with the approriate forward
            upHint = upHint.normalized;
            idealRotation = Quaternion.LookRotation(forward, upHint);   //So lookRotation works as desired
        }
        else                    //Camera does not have to point at target, or sits on it
        {
            switch (modeSettings.cameraMode)        //Go with the forward or chosen direction
            {
                case (CameraMode.Forward):          //Design principle: Forward/Backward camera modes always have up of the target
                    {
                        idealRotation = Quaternion.LookRotation(mainTarget.forward, mainTarget.up);
                        break;
                    }
                case (CameraMode.Right):            //Design principle: Camera always oriented in up direction of target
                    {
                        idealRotation = Quaternion.LookRotation(mainTarget.right, mainTarget.up);
                        break;
                    }
                case (CameraMode.Left):
                    {
                        idealRotation = Quaternion.LookRotation(-1f * mainTarget.right, mainTarget.up);
                        break;
                    }
                case (CameraMode.Back):
                    {
                        idealRotation = Quaternion.LookRotation(-1f * mainTarget.forward, mainTarget.up);
                        break;
                    }
                case (CameraMode.Up):               //Up and down are special cases, as the up of the target itself is either the forward or the backward of the camera
                    {                               //This prevents divergence of the camera
                        // The target's up is the view direction here, so it cannot also be the up
                        // hint; the target's back is used instead.
                        idealRotation = Quaternion.LookRotation(mainTarget.up, -1f * mainTarget.forward);
                        break;
                    }
                case (CameraMode.Down):
                    {
                        idealRotation = Quaternion.LookRotation(-1f * mainTarget.up, -1f * mainTarget.forward);
                        break;
                    }
                case (CameraMode.Overhead):                                             //Again, standard design of forward and target up for overhead and underneath modes
                    {
                        idealRotation = Quaternion.LookRotation(-1f * mainTarget.up + mainTarget.forward, mainTarget.up);
                        break;
                    }
                case (CameraMode.Beneath):
                    {
                        idealRotation = Quaternion.LookRotation(mainTarget.up + mainTarget.forward, mainTarget.up);
                        break;
                    }
                case (CameraMode.TargetTracking):
                    {
                        // Reads trackingTarget directly; Tracking() switches the mode to Forward
                        // when it is null, but that happens before this call in the same step.
                        idealRotation = Quaternion.LookRotation(modeSettings.trackingTarget.position - transform.position, mainTarget.up);
                        break;
                    }
                case (CameraMode.VelocityTracking):
                    {
                        // GetComponent returns null without a Rigidbody; VelocityFollow switches
                        // the mode to Forward first in that case.
                        idealRotation = Quaternion.LookRotation(mainTarget.GetComponent<Rigidbody>().velocity + mainTarget.forward, mainTarget.up);
                        break;
                    }
                case (CameraMode.ManualAbsolute):
                    {
                        // Uses world up, so a manualAngle straight up or down is parallel to the
                        // up hint.
                        idealRotation = Quaternion.LookRotation(modeSettings.manualAngle, Vector3.up);
                        break;
                    }
                case (CameraMode.ManualRelative):
                    {
                        idealRotation = Quaternion.LookRotation(relativeManual, mainTarget.up);
                        break;
                    }
                default:
                    break;
            }
        }

        switch (movementSettings.rotationMode)      //Various applications of easing to the rotation
        {
            case (RotationMode.Interpolated):       //The standard slerped rotations
                {
                    // In the editor Time.deltaTime is not a real step, so outside play mode the
                    // rotation snaps to its final value.
                    if (runtime)
                    {
                        // The blend factor is deltaTime times speed, not a fixed ratio. Example:
                        // speed 1 at a 0.02 s step moves 2% of the remaining angle each call, so
                        // it eases out and never fully arrives.
                        transform.rotation = Quaternion.Slerp(transform.rotation, idealRotation,
                            Time.deltaTime * movementSettings.rotationSpeed);
                    }
                    else        //no rotation update between fixed updates
                        transform.rotation = idealRotation;
                    break;
                }
            case (RotationMode.Instant):
                {
                    transform.rotation = idealRotation;
                    break;
                }
            default:
                break;
        }

    }

    /*  Looks atrocious, but was the best way to be able to handle the edge cases of all of the modes in the inspector.
     *  There was a special nightmare with ManualRelative, as the position settings are relative, unknowable without calling SetVariables();
     *  In Unity, the best way to solve this seemed to have both a runtime and non-runtime version of this function.
     */

    private void ManualRelative()       //Unlike all other modes, this mode requires the vector be set globally for the sake of convenience
    {                                   //This internal function is explicitly called only after SetVariables() is called to prevent divergence
        // Normalized here because the inspector can hold any length; a zero vector stays zero and
        // puts idealPosition on the target.
        modeSettings.manualAngle = modeSettings.manualAngle.normalized;         //Happens so frequently I put it here
        // The transform is borrowed as scratch to rotate the vector, so its real pose is saved and
        // restored below.
        Vector3 savedPosition = transform.position;         //Cache the position and rotation of the camera
        Quaternion savedRotation = transform.rotation;

        transform.position = modeSettings.manualAngle;      //Move to the desired position
        transform.rotation = Quaternion.identity;           //Ensure no rotation in space
        // Rotations go around the world origin, so a unit offset turns into one in the target's
        // frame. Order z, x, y about the world axes applies the target's Euler angles one at a time.
        transform.RotateAround(Vector3.zero, Vector3.forward, GetPrimaryTarget().eulerAngles.z);   //Rotate around the target
        transform.RotateAround(Vector3.zero, Vector3.right, GetPrimaryTarget().eulerAngles.x);
        transform.RotateAround(Vector3.zero, Vector3.up, GetPrimaryTarget().eulerAngles.y);
        
        relativeManual = transform.position;                //Success

        transform.position = savedPosition;                 //Make transform unchanged by position and rotation setting
        transform.rotation = savedRotation;

        // With the target in frame the camera sits opposite the offset; otherwise it sits along
        // it. This sign rule holds for every placement mode.
        if (GetTargetInFrame())                             //Get the ideal position if the target should be in frame
            idealPosition = mainTarget.position - movementSettings.idealDistance * relativeManual;
        else                                                //Get the ideal position if the target should not be in frame
            idealPosition = mainTarget.position + movementSettings.idealDistance * relativeManual;
    }

    //Functions handling the different camera positioning modes
    private void DownForward()          //The position here is the same as in OnDrawGizmos(), replacing all other instances of variables
    {
        if (GetTargetInFrame())
            idealPosition = mainTarget.position - movementSettings.idealDistance * (mainTarget.forward + -1f * mainTarget.up).normalized;
        else
            idealPosition = mainTarget.position + movementSettings.idealDistance * (mainTarget.forward + -1f * mainTarget.up).normalized;
    }
    private void UpForward()
    {
        if (GetTargetInFrame())
            idealPosition = mainTarget.position - movementSettings.idealDistance * (mainTarget.forward + mainTarget.up).normalized;
        else
            idealPosition = mainTarget.position + movementSettings.idealDistance * (mainTarget.forward + mainTarget.up).normalized;
    }

    private void Forward()
    {
        if (GetTargetInFrame())
            idealPosition = mainTarget.position - movementSettings.idealDistance * mainTarget.forward;
        else
            idealPosition = mainTarget.position + movementSettings.idealDistance * mainTarget.forward;
    }
    private void Backward()
    {
        if (GetTargetInFrame())
            idealPosition = mainTarget.position + movementSettings.idealDistance * mainTarget.forward;
        else
            idealPosition = mainTarget.position - movementSettings.idealDistance * mainTarget.forward;
    }
    private void Right()
    {
        if (GetTargetInFrame())
            idealPosition = mainTarget.position - movementSettings.idealDistance * mainTarget.right;
        else
            idealPosition = mainTarget.position + movementSettings.idealDistance * mainTarget.right;
    }
    private void Left()
    {
        if (GetTargetInFrame())
            idealPosition = mainTarget.position + movementSettings.idealDistance * mainTarget.right;
        else
            idealPosition = mainTarget.position - movementSettings.idealDistance * mainTarget.right;
    }
    private void Up()
    {
        if (GetTargetInFrame())
            idealPosition = mainTarget.position - movementSettings.idealDistance * mainTarget.up;
        else
            idealPosition = mainTarget.position + movementSettings.idealDistance * mainTarget.up;
    }
    private void Down()
    {
        if (GetTargetInFrame())
            idealPosition = mainTarget.position + movementSettings.idealDistance * mainTarget.up;
        else
            idealPosition = mainTarget.position - movementSettings.idealDistance * mainTarget.up;
    }
    private void Tracking()
    {
        // These checks switch the mode to Forward and return without setting idealPosition, so
        // this step moves toward the previous ideal position.
        if (GetTrackingTarget() == null)
        {
            Debug.Log("Warning: Tracking Target must be set in order to use TargetTracking mode. Resetting to Forward mode.");
            SetCameraMode(CameraMode.Forward);
            return;
        }
        // Same transform for both would give a zero direction, and normalizing it leaves
        // idealPosition on the target.
        if (GetTrackingTarget() == GetPrimaryTarget())
        {
            Debug.Log("Warning: Tracking Target and Main Target can not be set to the same transform in TargetTracking mode. Resetting to Forward mode.");
            SetCameraMode(CameraMode.Forward);
            return;
        }
        if (GetTrackingTarget() == this.transform)
        {
            Debug.Log("Warning: Tracking target can not be this DynamicCamera. Resetting to Forward mode.");
            SetCameraMode(CameraMode.Forward);
            return;
        }

        if (GetTargetInFrame())
            idealPosition = mainTarget.position - movementSettings.idealDistance *
                (modeSettings.trackingTarget.position - mainTarget.position).normalized;
        else
            idealPosition = mainTarget.position + movementSettings.idealDistance *
                (modeSettings.trackingTarget.position - mainTarget.position).normalized;
    }
    private void VelocityFollow()               //Target must have rigidbody in this mode
    {
        // Unlike Tracking, this writes the field directly; the effect is the same switch to
        // Forward.
        if (mainTarget.GetComponent<Rigidbody>() == null)       //Can't track without rigidbody
        {
            Debug.Log("Warning: Main Target has no rigidbody, unable to operate in VelocityTracking mode without rigidbody. Resetting to Forward mode.");
            modeSettings.cameraMode = CameraMode.Forward;
            return;
        }

        if (GetTargetInFrame())
            idealPosition = mainTarget.position - movementSettings.idealDistance *
                (mainTarget.forward + mainTarget.GetComponent<Rigidbody>().velocity).normalized;
        else
            idealPosition = mainTarget.position + movementSettings.idealDistance *
                (mainTarget.forward + mainTarget.GetComponent<Rigidbody>().velocity).normalized;

        /* 
         * Invariant: Must have distance greater than zero for this mode to function properly
         * Invariant: The mainTarget.forward component is not optional: the camera locks in place with the velocity offset producing a divergent sum
         * Invariant: Velocity vector is likely of greater magnitude than forward unit vector if it exists (> 0 vel)
         * Invariant: Camera will behave as per velocity tracking mode in this function in one of the orthogonal planes and forward in the other
         */
    }

    //Set functions
    public void SetPrimaryTarget(Transform t)
    {
        mainTarget = t;
        if (t == null)
            Debug.Log("Warning: Setting main target to null.");
    }
    public void SetTrackingTarget(Transform t)
    {
        modeSettings.trackingTarget = t;
        if (t == null)
            Debug.Log("Warning: Setting tracking target to null.");
    }
    public void SetMovementSpeed(float spd)
    {
        if (spd < 0)
        {
            Debug.Log("Warning: Setting camera speed to less than zero is not allowed. Returning with no change.");
            return;
        }

        movementSettings.moveSpeed = spd;
    }
    public void SetCameraMode(CameraMode mode)
    {
        modeSettings.cameraMode = mode;
    }
    public void SetCameraApproach(MoveMode mode)
    {
        movementSettings.movementMode = mode;
    }
    /// <summary>
    /// Rejects zero because normalizing it would give a zero direction for ManualAbsolute.
    /// </summary>
    public void SetManualAngle(Vector3 angle)
    {
        if(angle == Vector3.zero)
        {
            Debug.Log("Warning: Attempting to set manual angle to zero vector. Returning with no change.");
            return;
        }
        modeSettings.manualAngle = angle.normalized;
    }
    public void SetIdealDistance(float dist)
    {
        if(dist < 0f)
        {
            Debug.Log("Warning: Attempting to set ideal distance below zero. Returning with nio change.");
            return;
        }
        movementSettings.idealDistance = dist;
    }
    public void SetUpperDerivation(float derivation)
    {
        if(derivation < 0f)
        {
            Debug.Log("Warning: Attempting to set upper derivation below zero. Returning with no change.");
            return;
        }
        movementSettings.upperDerivation = derivation;
    }
    public void SetLowerDerivation(float derivation)
    {
        if(derivation < 0f)
        {
            Debug.Log("Warning: Attempting to set lower derivation below zero. Returning with no change.");
            return;
        }
        // Keeps ideal distance minus lower derivation at zero or more.
        if (derivation > GetIdealDistance())
        {
            Debug.Log("Warning: Attempting to set lower derivation greater than ideal distance. Returning with no change.");
            return;
        }
        movementSettings.lowerDerivation = derivation;
    }
    public void SetRotationMode(RotationMode mode)
    {
        movementSettings.rotationMode = mode;
    }
    public void SetRotationSpeed(float speed)
    {
        if(speed < 0)
        {
            Debug.Log("Warning: Atempting to assign a negative rotation speed. Returning with no change.");
            return;
        }
        movementSettings.rotationSpeed = speed;
    }

    //Get functions
    public Transform GetPrimaryTarget()
    {
        return mainTarget;
    }
    public Transform GetTrackingTarget()
    {
        return modeSettings.trackingTarget;
    }
    public float GetMovementSpeed()
    {
        return movementSettings.moveSpeed;
    }
    public CameraMode GetCameraMode()
    {
        return modeSettings.cameraMode;
    }
    public MoveMode GetCameraApproach()
    {
        return movementSettings.movementMode;
    }
    public Vector3 GetManualAngle()
    {
        return modeSettings.manualAngle;
    }
    public float GetIdealDistance()
    {
        return movementSettings.idealDistance;
    }
    public float GetUpperDerivation()
    {
        return movementSettings.upperDerivation;
    }
    public float GetLowerDerivation()
    {
        return movementSettings.lowerDerivation;
    }
    public RotationMode GetRotationMode()
    {
        return movementSettings.rotationMode;
    }
    public float GetRotationSpeed()
    {
        return movementSettings.rotationSpeed;
    }
    public void SetMinimumDistance(float distance)
    {
        if(distance<0)
        {
            Debug.Log("Warning: Requested distance is below zero. Setting lower derivation to ideal distance.");
            SetLowerDerivation(GetIdealDistance());
            return;
        }
        // The requested minimum turns into a lower derivation. Example: ideal 10 and minimum 7
        // give 3.
        float lowerDerivation = GetIdealDistance() - distance;
        if(lowerDerivation < 0f)
        {
            Debug.Log("Warning: Requested distance greater than ideal distance. Setting lower derivation to zero.");
            SetLowerDerivation(0f);
        }
        
        // Also runs after the branch above; a negative lowerDerivation is then refused by SetLowerDerivation,
        // so the zero from the branch remains.
        SetLowerDerivation(lowerDerivation);
    }
    public float GetMinimumDistance()
    {
        movementSettings.minimumDistance = GetIdealDistance() - GetLowerDerivation();
        return movementSettings.minimumDistance;
    }
    public void SetMaximumDistance(float distance)
    {
        // Example: ideal 10 and a requested maximum of 8 sets upper derivation to 0, so the
        // maximum becomes 10.
        if(distance < GetIdealDistance())
        {
            Debug.Log("Warning: Requested distance is below ideal distance. Setting upper derivation to zero.");
            SetUpperDerivation(0f);
            return;
        }
        // Example: ideal 10 and maximum 15 give an upper derivation of 5.
        SetUpperDerivation(distance - GetIdealDistance());
    }
    public float GetMaximumDistance()
    {
        movementSettings.maximumDistance = GetIdealDistance() + GetUpperDerivation();
        return movementSettings.maximumDistance;
    }
    public void SetTargetInFrame(bool inFrame)
    {
        modeSettings.targetInFrame = inFrame;
    }
    public bool GetTargetInFrame()
    {
        return modeSettings.targetInFrame;
    }

    //Debug functions, enforcement of approach in inspector
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawLine(this.transform.position, idealPosition);

        // At runtime only the line to idealPosition is drawn; placement is done in FixedUpdate.
        if (runtime)        //Do not call this in a runtime context
            return;

        if (mainTarget == null) return;                 //Must have a target to look at
        SetVariables();                                 //Keep all variables within set bounds

        switch (modeSettings.cameraMode)            //Find where the camera should be positioned
        {
            case CameraMode.ManualAbsolute:
                {
                    Manual();
                    break;
                }
            case CameraMode.ManualRelative:
                {
                    ManualRelative();
                    break;
                }
            case CameraMode.Overhead:
                {
                    DownForward();
                    break;
                }
            case CameraMode.Beneath:
                {
                    UpForward();
                    break;
                }
            case CameraMode.Forward:
                {
                    Forward();
                    break;
                }
            case CameraMode.Back:
                {
                    Backward();
                    break;
                }
            case CameraMode.Right:
                {
                    Right();
                    break;
                }
            case CameraMode.Left:
                {
                    Left();
                    break;
                }
            case CameraMode.Up:
                {
                    Up();
                    break;
                }
            case CameraMode.Down:
                {
                    Down();
                    break;
                }
            case CameraMode.VelocityTracking:
                {
                    VelocityFollow();
                    break;
                }
            case CameraMode.TargetTracking:
                {
                    Tracking();
                    break;
                }
            default:
                break;
        }

        // The editor has no meaningful deltaTime, so the preview jumps straight to the final
        // position.
        InstantApproach();                          //Ignore easing and do calculations based on final state
        LookAtTarget();                             //Must be after position calculation
    }

    /*
    Note on the following code:
    Time.deltaTime provides an accurate number for use on *any* update function.
    Therefore, if used in the Editor context, the behavior is consistent from platform to platform
    Movements are independent from framerate if time.deltaTime is used to scale all motions in the approach functions.
    if run in an inspector context, there is no Time.deltaTime, and motions are clamped to the framerate
    This is why functions dealing with easing are replaced with a version that assumes final state.
    (The problem of "What is fast", is a per-platform problem)
    It is not an oversight, but a fact of a realtime game engine.
    */

    private void LinearApproach()       //Linear interpolation of positions
    {
        // The factor is clamped to 0..1 by Lerp; with moveSpeed 0 the camera never moves, but
        // SetBounds still applies.
        transform.position = Vector3.Lerp(transform.position, idealPosition, movementSettings.moveSpeed * Time.deltaTime);
    }
    private void AngularApproach()      //Angular interpolation of positions
    {
        // Slerp on the offsets from the target interpolates direction and length about the target.
        transform.position = mainTarget.position + Vector3.Slerp(transform.position - mainTarget.position, idealPosition - mainTarget.position, movementSettings.moveSpeed * Time.deltaTime);
    }
    private void InstantApproach()      //Always move to the ideal position
    {
        transform.position = idealPosition;
    }

    private void Approach()             //Handles bounds on camera distance and checks approach
    {
        switch (movementSettings.movementMode)
        {
            case (MoveMode.Instant):
                {
                    InstantApproach();
                    break;
                }
            case (MoveMode.Linear):
                {
                    LinearApproach();
                    break;
                }
            case (MoveMode.Angular):
                {
                    AngularApproach();
                    break;
                }
            default:
                break;
        }
        // The eased move can end outside the distance band, so this clamp must come after it.
        SetBounds();                            //Must be called after approach
    }

    private void SetBounds()            //Approach functions can not guarantee positions in bounds
    {
        // At distance zero the normalized direction is zero, and the snap below puts the camera on
        // the target.
        float dis = Vector3.Distance(transform.position, mainTarget.position);      //How close to the target is the camera?

        Vector3 vec = transform.position - mainTarget.position;     //Useful for debugging
        vec = vec.normalized;

        // Example: ideal 10, lower 2.5; a camera 5 units away moves out to 7.5 along the same
        // line.
        if (dis < (movementSettings.idealDistance - movementSettings.lowerDerivation))  //If the camera is too close to the target
        {                                                                               //snap it to be the correct distance
            Vector3 normal = (transform.position - mainTarget.position).normalized;     //This function is NOT easy
            transform.position = (normal *
                                 (movementSettings.idealDistance - movementSettings.lowerDerivation))
                                  + mainTarget.position;
        }
        else if (dis > (movementSettings.idealDistance + movementSettings.upperDerivation)) //If the camera is too far from the target
        {                                                                               //snap it to be the correct distance
            Vector3 normal = (transform.position - mainTarget.position).normalized;     //This function is NOT easy
            transform.position = (normal *
                                 (movementSettings.idealDistance + movementSettings.upperDerivation))
                                   + mainTarget.position;
        }
        /*
        Known cases: Enforcement with normalized vector from unit sphere
        No Target in Frame, position at Unit Z from target
        Target in Frame, position at Unit -Z from target
        Overhead position Unit -Z from target
        Beneath position at Unit Z from target
        Forward position Unit -Z from target
        Back position Unit Z from target
        Right position Unit -X from target
        Left position Unit X from target
        Up position Unit -Y from target
        Down position Unit Y from target
        Tracking position variable
        VelocityFollow position variable
        Manual variable position
        ManualRelative variable position
        Full Unit Sphere if just GetTargetInFrame() == false
        Half unit sphere if GetTargetInFrame() == true
        */
    }

    private void Manual()               //The camera is at the positioning given by the Manual Axis position
    {                                   //This function makes sure no part of the manualAngle is not a unit vector
        modeSettings.manualAngle = modeSettings.manualAngle.normalized;

        if (GetTargetInFrame())             //Swapping direction of position to keep target in frame based on setting
            idealPosition = mainTarget.position - movementSettings.idealDistance * modeSettings.manualAngle;
        else
            idealPosition = mainTarget.position + movementSettings.idealDistance * modeSettings.manualAngle;
    }
}
