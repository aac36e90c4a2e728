/*
 * Registers the path object with WaypointManager, puts the hoMove on it, then eases speed from
 * 0.01 to StartSpeed over two seconds. Setting Disqulfied pauses the mover for two seconds, then
 * clears the flag and restarts the ramp.
 */
using UnityEngine;
using System.Collections;

	[System.Serializable]
	public class SWpathmoverTest : MonoBehaviour {
		public GameObject path;
		public GameObject PlayerMover;
		public hoMove PlayerHoMove;
		public bool OnPath;
		public bool SetSpeed;
		public float startSpeedTime;
		public float StartSpeed;
		public float Speed;
		public bool GameOverTrue;
		public bool Disqulfied;
		public SWpathmoverTest () {
		}
		public virtual void Start () {
			CreatePath(path);
		}

		public virtual void CreatePath (GameObject PathParent) {
			// Appending the time of day varies the key that AddPath registers and the next line
			// looks up.
			PathParent.name = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(PathParent.name, "@"), System.DateTime.Now.TimeOfDay);
			WaypointManager.AddPath(PathParent);
			PlayerHoMove.SetPath(WaypointManager.Paths[PathParent.name]);
			ResetSpeed();
			OnPath = true;
		}

		public virtual void NextRoadPath () {
		}

		public virtual void ResetSpeed () {
			PlayerHoMove.ChangeSpeed(0.01f);
			Speed = 0.01f;
			startSpeedTime = Time.time;
			SetSpeed = true;
		}

		public virtual void SpeedNutralStart () {
			// At one second t is 0.5, so Speed is midway between 0.01 and StartSpeed; t clamps at
			// two seconds.
			Speed = Mathf.SmoothStep(0.01f, StartSpeed, (Time.time - startSpeedTime) / 2);
			PlayerHoMove.ChangeSpeed(Mathf.SmoothStep(0.01f, StartSpeed, (Time.time - startSpeedTime) / 2));
			if (Speed == StartSpeed) {
				SetSpeed = false;
			}

		}

		public virtual void Update () {
			if (OnPath && SetSpeed) {
				SpeedNutralStart();
			}

			if (Disqulfied) {
				StartCoroutine(GameOver());
			}

		}

		public virtual IEnumerator GameOver () {
			// Update starts this every frame while Disqulfied holds; the flag lets only the first
			// run act.
			if (!GameOverTrue) {
				GameOverTrue = true;
				OnPath = false;
				PlayerHoMove.Pause();
				yield return new WaitForSeconds(2);
				PlayerHoMove.Resume();
				ResetSpeed();
				Disqulfied = false;
				GameOverTrue = false;
				OnPath = true;
			}
		}

		public virtual void Main () {
		}
		
	}
