using UnityEngine;

public class RotateBehaviour : MonoBehaviour {
    public Vector3 RotationAmount = new Vector3();

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
       // RotationAmount is degrees per second per axis; (0,90,0) makes a quarter turn each second.
       transform.Rotate(RotationAmount * Time.deltaTime);
	}
}
