/*
 * Pushes the rigidbody down by forceValue every physics step, and on space gives one large upward
 * push; nothing in this class clears Jumping afterward.
 */
using UnityEngine;
using System;



[System.Serializable]
public class fallforce : MonoBehaviour {
    public float forceValue;
    public bool Jumping;
    public Rigidbody RigidB;

    public fallforce() { this.forceValue = 10; }

    public virtual void FixedUpdate() => RigidB.AddForce(new Vector3(0, -1, 0) * forceValue);

    public virtual void Update() {
        if (Input.GetKeyDown("space") && !Jumping) {
            RigidB.AddForce(new Vector3(0, 1, 0) * 200000);
            Jumping = true;
        }
    }

    public virtual void Main() { }
}
