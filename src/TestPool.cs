/*
 * Q spawns a TreeNew copy from the "TreeTest" pool, placed at and parented to this transform; W
 * broadcasts UnspawnObstical down this object's hierarchy.
 */
using UnityEngine;
using System;



[System.Serializable]
public class TestPool : MonoBehaviour {
    public GameObject TreeNew;

    public TestPool() { }

    public virtual void Start() {
    }

    public virtual void Update() {
        if (Input.GetKeyDown("q")) PoolManager.Pools["TreeTest"].Spawn(this.TreeNew.transform, this.transform.position, this.transform.rotation, this.transform);
        // RequireReceiver logs an error when no component handles the message.
        if (Input.GetKeyDown("w")) this.BroadcastMessage("UnspawnObstical", SendMessageOptions.RequireReceiver);
    }

    public virtual void Main() { }
}
