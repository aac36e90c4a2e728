/*
 * Lets the player cycle a DynamicCamera's tracking target through a list of transforms with a key,
 * stepping backward while a modifier is held, and hands the current target to the camera every
 * frame. The index currentTarget is shared by all methods: NextTarget and PreviousTarget wrap it
 * around and delete null entries they land on, and RemoveTrackingTarget shifts it so it keeps
 * pointing at the same transform. Start must find a DynamicCamera on the same object, or Update
 * does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrackingToggle : MonoBehaviour {

    private DynamicCamera dynamicCamera;

    [System.Serializable]
    public class KeybindList {
        public KeyCode toggleKey = KeyCode.Tab;
        public KeyCode toggleModifier = KeyCode.LeftShift;
    }

    public bool forceTrackingMode;
    public bool isActive = true;
    public KeybindList keybindings;
    public List<Transform> trackingTargets;
    /// <summary>
    /// Kept within 0 to Count-1 while the list has entries, and reset to 0 when it is empty.
    /// </summary>
    private int currentTarget = 0;
    /// <summary>
    /// Set from key-down and key-up events, so it only reflects presses seen while Update was
    /// running.
    /// </summary>
    private bool modPressed = false;

    // Use this for initialization
    void Start () {
        // Null slots are dropped up front so index arithmetic starts on a list of real transforms.
        trackingTargets.RemoveAll(IsNull);
        dynamicCamera = GetComponent<DynamicCamera>();
        if (dynamicCamera == null) {
            Debug.Log("Warning: TrackingToggle must be attached to a DynamicCamera to function");
            return;
        }
    }
	
	// Update is called once per frame
	void Update () {

        if (!isActive || dynamicCamera == null) return;

        if (Input.GetKeyDown(keybindings.toggleModifier)) {
            modPressed = true;
        }
        else if (Input.GetKeyUp(keybindings.toggleModifier)) {
            modPressed = false;
        }

        // Switching happens on release of the key.
        if (Input.GetKeyUp(keybindings.toggleKey)) {
            if (modPressed) {
                PreviousTarget();
            }
            else {
                NextTarget();
            }
        }

        if (trackingTargets.Count == 0) return;
        // Transforms destroyed after Start compare equal to null; NextTarget deletes them until a
        // live one is current or the list is empty.
        while (trackingTargets[currentTarget] == null) {
            Debug.Log("Unexpected null encountered: Going to next possible target");
            NextTarget();
            if (trackingTargets.Count == 0) {
                Debug.Log("After null removed, list is empty");
                return;
            }
        }
        // Sent every frame, not only when the target changes.
        dynamicCamera.SetTrackingTarget(trackingTargets[currentTarget]);
        if (forceTrackingMode) {
            dynamicCamera.SetCameraMode(DynamicCamera.CameraMode.TargetTracking);
        }
    }

    public int TargetCount() {
        return trackingTargets.Count;
    }

    public void AddTrackingTarget(Transform t) {
        if (t == null) {
            Debug.Log("Warning: Can not add null entry to the tracking list. returning with no change.");
            return;
        }
        else {
            trackingTargets.Add(t);
        }
    }

    public void RemoveTrackingTarget(Transform t) {
        if (t == null) {
            Debug.Log("Warning: Can not remove null element.");
            return;
        }
        int index = trackingTargets.IndexOf(t);
        if (index < 0){
            Debug.Log("Warning: Can not remove element that is not in list");
            return;
        }
        // Example: with currentTarget 2, removing index 0 shifts later entries down, so
        // decrementing to 1 keeps the same transform current. Removing the current one moves to
        // the previous entry instead.
        if (index > currentTarget ){
            trackingTargets.Remove(t);
        }
        else if (index < currentTarget) {
            trackingTargets.Remove(t);
            currentTarget--;
        }
        else if (index == currentTarget) {
            trackingTargets.Remove(t);
            PreviousTarget();
        }
    }

    static bool IsNull(Transform o) {
        return o == null;
    }

    void NextTarget() {
        if (trackingTargets.Count == 0) {
            currentTarget = 0;
            return;
        }
        currentTarget++;
        // Example: with 3 targets and currentTarget 2, 3 % 3 wraps to 0.
        currentTarget = currentTarget % trackingTargets.Count;

        // Remove and skip past null entries
        if (trackingTargets[currentTarget] == null) {
            Debug.Log("Discoved and removed null in target list");
            // Stepping back one and recursing lands on the entry that slid into the removed slot;
            // from index 0 the step back wraps to the end, then forward to 0.
            trackingTargets.RemoveAt(currentTarget);
            currentTarget--;
            if (currentTarget < 0) currentTarget = trackingTargets.Count - 1;
            NextTarget();
        }
    }

    public void PreviousTarget() {
        if (trackingTargets.Count == 0) {
            currentTarget = 0;
            return;
        }
        currentTarget--;
        if (currentTarget < 0) currentTarget = trackingTargets.Count - 1;

        // Remove and skip past null entries
        if (trackingTargets[currentTarget] == null) {
            Debug.Log("Discoved and removed null in target list");
            // The entry before the removed slot is still one below currentTarget, so recursing
            // reaches it; removing the last entry wraps to 0, which then steps back to the new
            // last entry.
            trackingTargets.RemoveAt(currentTarget);
            if (currentTarget >= trackingTargets.Count) currentTarget = 0;
            PreviousTarget();
        }
    }

    public bool JumpToTarget(Transform t) {
        if (trackingTargets.Count == 0) {
            Debug.Log("Warning: Can not jump to element in an empty list");
            return false;
        }
        if (t == null) {
            Debug.Log("Warning: Can not jump to a null entry in Tracking Targets list");
            return false;
        }

        int index = trackingTargets.IndexOf(t);
        if (index < 0) {
            Debug.Log("Warning: Can not jump to transform that is not in Tracking Targets list");
            return false;
        }
        // Only the index changes; the camera receives the new target in the next Update.
        currentTarget = index;
        return true;
    }
}
