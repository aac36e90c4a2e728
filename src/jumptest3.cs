/*
 * Moves a CharacterController forward along the object's facing at speed, adding a vertical speed
 * that gravity lowers each frame and that space sets to jumpSpeed only while grounded.
 */
using UnityEngine;
using System;



[System.Serializable]
public class jumptest3 : MonoBehaviour {
    public float speed;
    public float turnSpeed;
    public float jumpSpeed;
    public float gravity;
    private float vSpeed;

    public jumptest3() {
        this.speed = 5;
        this.turnSpeed = 90;
        this.jumpSpeed = 8;
        this.gravity = 9.8f;
    }

    public virtual void Update() {
        Vector3 movDir = this.transform.forward*speed;
        CharacterController cc = (CharacterController) this.GetComponent(typeof (CharacterController));
        if (cc.isGrounded) {
            // Resetting on the ground stops downward speed from building up; gravity is still
            // subtracted after, so each Move pushes slightly down.
            vSpeed = 0;
            if (Input.GetKeyDown("space")) vSpeed = jumpSpeed;
        }
        vSpeed-=(gravity*Time.deltaTime);
        movDir.y = vSpeed;
        cc.Move(movDir*Time.deltaTime);
    }

    public virtual void Main() { }
}
