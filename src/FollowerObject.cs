using UnityEngine;

//Class for generic objects that simply follow the actions of the primary target.

//Proper way to set up a FollowerObject: Remove Colider, Remove rigidbody. Separation of focus.

//No use currently

public class FollowerObject: MonoBehaviour
{
    public Transform followTarget;              //What do you follow?
    public bool lockX, lockY, lockZ;            //Limit arbitrary movement of the follower object?
    public float followSpeed = 1.0f;            //How fast does it travel to the follow Target?
    public float idealDistance = 10.0f;         //How far away to try and keep the follower object from primary target
    public float lowerDerivation = 5.0f;        //How close before it tries to find another idealDistance?
    public float upperDerivation = 5.0f;        //How far away before it tries to find another idealDistance?

    public void Start()
    {
        if (followTarget == null)
            Debug.Log("Warning: Can not follow a null target");
    }

    /// <summary>
    /// Only z follows the target; x and y are always set to zero, and the lock flags and
    /// derivations are not read here.
    /// </summary>
    public void FixedUpdate()
    {
        if (followTarget == null)
            return;

        Vector3 position = Vector3.zero;
        // Example: target at z 30 with ideal 10 puts the follower at (0, 0, 20).
        position.z = followTarget.position.z - idealDistance;
        transform.position = position;
    }
    private void FindIdealPosition()
    {
        Vector3 unlockedAxes = Vector3.zero;
        if (lockX == false)
            unlockedAxes.x = 1f;
        if (lockY == false)
            unlockedAxes.y = 1f;
        if (lockZ == false)
            unlockedAxes.z = 1f;    //unlockedAxes is filled with 1's of every nonlocked axis

    }


}
