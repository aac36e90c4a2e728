/*
 * Pressing Jump starts a coroutine that moves this object's local y along one sine arch, and
 * jumping blocks new jumps until Update, through Grounded, sees JumpValue reach 1. While airborne,
 * NoRotationGO is kept upright. Jump02 is a time-based variant that lasts two seconds.
 */
using UnityEngine;
using System.Collections;

public class JumpTest : MonoBehaviour {

	public float JumpSpeed = 0.6f;
	public	float JumpHight = 3;
	public float JumpValue;
	
	public bool jumping;
		
	public IEnumerator Jump() 
	{
		jumping = true;
		StartYPos = transform.position.y;
		
		for( int i = 0; i < 1; i++)
		{
		JumpValue = 0 ;
			while( JumpValue < 1.0f )
			
			{
				// JumpSpeed is set to JumpForceStart before each jump; at 0.6 the arch would take
				// about 1.7 seconds.
				JumpValue += Time.deltaTime * JumpSpeed;
				Vector3 position = transform.localPosition;
				position.y = Bounce( JumpValue ) * JumpHight;
				transform.localPosition = position;
			 	yield return null;	
			}
		}
	}
	
	public float StartYPos;
	
	public Quaternion iniRot;
	
	public GameObject NoRotationGO;
	
	public float JumpForceStart;
	public float JumpForceFall50;
	public float JumpForceFall70;
	
	public float TimeStart;
	public float TimeFromZero;

     public float Bounce( float t)
     {
     	// Clamped t runs the sine from 0 up to 1 at t=0.5 and back to 0 at t=1; for example,
     	// t=0.25 gives about 0.71.
     	return Mathf.Sin (Mathf.Clamp01(t)*Mathf.PI *1);
     }
	
		public void Update () {
		
		// GetButton is true while the button is held, so holding Jump starts the next jump as soon
		// as jumping clears.
		if( Input.GetButton ("Jump") && jumping==false)
		{
			JumpSpeed = JumpForceStart;
		StartCoroutine(Jump());
		}
		if( jumping==true )
		{
			Grounded();
			
			// Only the yaw is kept, which zeroes pitch and roll each frame.
			NoRotationGO.transform.eulerAngles = new Vector3(0,NoRotationGO.transform.eulerAngles.y,0);
		}
	}
	
	public void Start () {
	iniRot = NoRotationGO.transform.rotation;
	}
	
	public void LateUpdate () {
	}
	
	public void Grounded () {

		// Jump's loop exits once JumpValue reaches 1, so clearing jumping here allows the next
		// press.
		if(JumpValue >= 1)
		{
			JumpSpeed = JumpForceStart;
			jumping = false;
		}
	}
	
	
	//Hotween Scene test
	
		public IEnumerator Jump02() 
	{
		TimeStart = Time.time;
			TimeFromZero = Time.time - TimeStart;
		jumping = true;
		
		while( TimeFromZero < 2  )
			
			{
			
				TimeFromZero = Time.time - TimeStart;
				Vector3 position = transform.localPosition;
				// Bounce clamps the time to 1, so the arch finishes in the first second and height
				// stays 0 for the second.
				position.y = Bounce( TimeFromZero ) * JumpHight;
				transform.localPosition = position;
			 	yield return new WaitForSeconds (0.001f);	
			}
		
		jumping = false;
	
	}
	
	}
