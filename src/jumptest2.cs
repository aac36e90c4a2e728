/*
 * Runs a jump for Character through a CharacterController, treating Player's height as the floor.
 * Start disables Player's collider and gives its rigidbody a velocity of (0,1,5). Pressing Z sets
 * an upward speed that gravity lowers each frame while the controller moves; once Character is no
 * longer above Player, ReachedFloor snaps it to Player's height and ends the jump.
 */
using UnityEngine;
using System;



[System.Serializable]
public class jumptest2 : MonoBehaviour {
    public float speed;
    public float jumpSpeed;
    public float gravity;
    public bool jumping;
    private Vector3 moveDirection;
    public GameObject Player;
    public GameObject Character;
    public CharacterController controller;
    public Transform playerTransform;
    public bool ReachedFloorTrue;

    public jumptest2() {
        this.speed = 6f;
        this.jumpSpeed = 30f;
        this.gravity = 20f;
        this.moveDirection = Vector3.zero;
    }

    public virtual void Start() 
    {
        Player.GetComponent<Collider>().enabled = false;
        Player.GetComponent<Rigidbody>().velocity = new Vector3(0, 1, 5);
    }

    public virtual void Awake() {
    }

    public virtual void Update() {
        if (Input.GetKeyDown("z") && !jumping) {
            moveDirection.y = jumpSpeed;
            jumping = true;
        }
        if (jumping) {
            // With the defaults of 30 and 20, the vertical speed turns downward after 1.5 seconds.
            moveDirection.y -= (gravity * Time.deltaTime);
            controller.Move(moveDirection * Time.deltaTime);
            if (!(Character.transform.position.y > Player.transform.position.y)) ReachedFloor();
        }
    }

    public virtual void ReachedFloor() {
        float floorY = Player.transform.position.y;
        Vector3 position = Character.transform.position;
        position.y = floorY;
        Character.transform.position = position;
        jumping = false;
    }

    public virtual void Main() { }
}
