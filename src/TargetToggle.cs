using System.Collections.Generic;
using UnityEngine;

public class TargetToggle : MonoBehaviour
{
    //This class can not be used if there is not a DynamicCamera attached to the same object that this class sits on.
    //Class operations based on zoo scene design where most objects are children of a target of tracking, but their movement is constant.
    //Monitors user input to "tab" through "objectives" in the scene for the DynamicCamera.
    private DynamicCamera dynamicCamera;    //Refenece to the parent camera to handle operations

    [System.Serializable] public class KeybindList      //List of keys to switch through the list of DynamicCamera targets
    {
        public KeyCode toggleKey = KeyCode.Tab;         //Advances forward
        public KeyCode toggleModifier = KeyCode.LeftShift;  //Advances backward
    }

    public KeybindList keybindings;                     //Reference to the keybindings struct
    public List<Transform> targets;                     //Reference to the list of possible targets
    private int currentTarget;                          //What is the current target?
    private bool modPressed;                            //Is the modifier pressed, inspector not capable of mapping generic keybinds


    public bool isActive = true;                        //Toggle on/off

    void Start () {
        // Runs before the first Update, so deleted entries saved in the inspector are dropped
        // before indexing.
        targets.RemoveAll(IsNull);                                              //Strip invalid entries in universal function call
        dynamicCamera = GetComponent<DynamicCamera>();                          //Find reference to target camera
        if (dynamicCamera == null)
            Debug.Log("Warning: TargetToggle must be attached to a DynamicCamera to function");

    }
	
	void Update () {
        if (isActive == false || dynamicCamera == null) return;        //Invalid call, either not active or not valid

        // The modifier state is latched on press and release edges, so a press missed while
        // inactive leaves it stale.
        if (Input.GetKeyDown(keybindings.toggleModifier))       //Only can find in Update, extra key press, no function
            modPressed = true;
        else if (Input.GetKeyUp(keybindings.toggleModifier))
            modPressed = false;

        // Acts on key release, so holding the key does not repeat.
        if(Input.GetKeyUp(keybindings.toggleKey))       //Actual input function
        {
            if (modPressed == true)
                PreviousTarget();
            else
                NextTarget();
        }

        // Must come before indexing; currentTarget can be 0 on an empty list.
        if (targets.Count == 0) return;

        // NextTarget removes the null it lands on, so each pass shrinks the list or moves to a
        // live entry and the loop ends.
        while (targets[currentTarget] == null)      //Solve problem of deleted objects in target list
        {
            //The code in this portion is never reachable currently, but may become reachable if there are numerous 
            //different ways of having advanced screens, and thus causing a target to be destroyed while in the scene.
            //This code is debug code that outputs a warning.

            Debug.Log("Unexpected null encountered: Going to next possible target");
            NextTarget();
            if (targets.Count == 0) {
                Debug.Log("After null removed, list is empty");
                return;
            }
        }
            // Sets the target every frame, so a target set on the camera elsewhere is overwritten
            // while this is active.
            dynamicCamera.SetPrimaryTarget(targets[currentTarget]);     //Operational part of the class
    }

    public int TargetCount()        //Number of entries in the tracking list
    {
        return targets.Count;
    }

    /// <summary>
    /// Duplicates are allowed; IndexOf-based calls then only find the first copy.
    /// </summary>
    public void AddTarget(Transform t)      //Add an element to the list, no current duplicate detection
    {
        if (t == null)
            return;

        targets.Add(t);
    }

    public void RemoveTarget(Transform t)       //Careful deletion of an element, handles all edge cases
    {
        if (t == null)
            return;

        int index = targets.IndexOf(t);
        if (index < 0)                                  //How did this even happen?
        {
            Debug.Log("Can not remove element that is not in list");
            return;
        }
        // Removal after the current index leaves the current index pointing at the same entry.
        if (index > currentTarget)                      //Entry is farther in list, no direct relevance
            targets.Remove(t);
        else if (index < currentTarget)                 //Entry is backwards in the list, change the index to account for the change in list size
        {
            targets.Remove(t);
            currentTarget--;
        }
        else if (index == currentTarget)                //Element is destroed, must get new current target
        {
            targets.Remove(t);
            // The removed entry's slot now holds the next one; stepping back keeps the index in
            // range, including when the last entry was removed.
            PreviousTarget();                           //Current target has been deleted
        }

    }

    private static bool IsNull(Transform o)             //Predicate for stripping invalid entries
    {
        return o == null;
    }

    public void NextTarget()        //Cycle through the targets in a forward direction.
    {                               //Note unexpected side effect, if target is in list, but destroyed, there can be a difference between count
                                    //changes as user is scolling and what the camera does. Handles this case explicitly in Update()
        if(targets.Count==0)        //Safety net on empty list
        {
            currentTarget = 0;
            return;
        }
        currentTarget++;                                //Advancing forward in the list
        // Example: index 2 in a list of 3 wraps to 0.
        currentTarget = currentTarget % targets.Count;  //Must stay in range
        
        if(targets[currentTarget] == null)              //Handle if the current target is now null
        {
            Debug.Log("Discoved and removed null in target list");
            targets.RemoveAt(currentTarget);            //Remove null from list
            // Steps back so the recursive call lands on the entry that moved into the removed
            // slot; each call removes one null, so recursion stops.
            currentTarget--;                            //So list does not "skip" an element

            if(currentTarget < 0)                       //If currentTarget == 0
            {
                currentTarget = targets.Count - 1;
            }
            NextTarget();                               //Go forward again
        }
    }
    public void PreviousTarget()        //Cycle through the targets in a backward direction
    {                                   //Cycles identically to Next, but with optimized directionality
        if(targets.Count == 0)
        {
            currentTarget = 0;
            return;
        }
        currentTarget--;
        if (currentTarget < 0)
            currentTarget = targets.Count - 1;

        if (targets[currentTarget] == null)              //Handle if the current target is now null
        {
            Debug.Log("Discoved and removed null in target list");
            targets.RemoveAt(currentTarget);            //Remove null from list
            // The index stays: the entry before the removed one keeps its slot, so stepping back
            // lands on it and the list does not "skip" an element.

            if (currentTarget >= targets.Count)                       //If past the end of the list
            {
                currentTarget = 0;
            }
            PreviousTarget();                           //Go backward again
        }
    }

    public bool JumpToTarget(Transform t)           //Sets the current target to arbitrary target
    {
        if (targets.Count == 0)         //Can not jump in empty list
        {
            Debug.Log("Warning: Can not jump to element in an empty list");
            return false;
        }
        if (t == null)      //Can not ever jump to a null member of the class (why is that member of the list anyway?)
        {
            Debug.Log("Warning: Can not jump to a null entry in Tracking Targets list");
            return false;
        }
        int index = targets.IndexOf(t);
        if (index < 0)      //Target given not in list
        {
            Debug.Log("Warning: Can not jump to transform that is not in Targets list");
            return false;
        }
        currentTarget = index;      //Must be in range, as IndexOf returns the index of a valid list element
        return true;
    }   //Safely jump to an arbitrary target in the tracking target list
    public Transform CurrentTarget()            //Returns the current transform (entry) of the Targets list
    {
        // The index can point at a destroyed entry until Update or a step removes it, so this can
        // return a destroyed Transform.
        if (TargetCount() > 0)
            return targets[currentTarget];
        return null;                            //Not an error, indicates an empty list
    }
}
