/*
 * Turns a click or a new touch on the Button object into a press. Each frame Update casts a ray
 * from Cam through the pointer, and a hit on Button starts ButtonPress. That plays a sound, waits
 * 0.2 s and, for a save-me button, asks the GameManager found in Start to perform the save.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class MenuButton01 : MonoBehaviour
{
	public GameObject Button;
	public GameObject ButtonGameObject;
	public Camera Cam;
	public GameManager manager;
	public bool PlayButton;
	public bool SaveMeButton;
	public bool ShowAlertMoneyBuyTrue;
	public bool BackButton;
	public bool ShopButton;
	public int SaveMePrice;
	public AudioClip ButtonSound;

	public virtual void Start ()
	{
		manager = UnityEngine.Object.FindObjectOfType(typeof(GameManager)) as GameManager;
	}

	public virtual void Update ()
	{
		var hit = default(RaycastHit);
		Ray ray;
		if (Input.GetButtonDown("Fire1")) {
			ray = Cam.ScreenPointToRay(Input.mousePosition);
			// The ray reaches at most 1000 units, and the collider it hits must belong to Button
			// itself; a hit on a child's collider does not count.
			if (Physics.Raycast(ray, out hit, 1000) && hit.collider.gameObject == Button) {
				StartCoroutine(ButtonPress());
			}
		}
		
		
		Touch touch;
		var _enumerator = Input.touches.GetEnumerator();
		while (_enumerator.MoveNext()) {
			touch = (Touch)_enumerator.Current;
			RaycastHit hitTouch = default(RaycastHit);
			Ray ray_touch;
			
			
			
			ray_touch = Cam.ScreenPointToRay(touch.position);
			// Only the Began phase counts, so a held finger presses just once.
			if (touch.phase == TouchPhase.Began) {
				if (Physics.Raycast(ray_touch, out hitTouch, 1000) && hitTouch.collider.gameObject == Button) {
					StartCoroutine(ButtonPress());
				}
			}
			
		}
		
	}


	public virtual IEnumerator ButtonPress ()
	{
		AudioSource.PlayClipAtPoint(ButtonSound, Camera.main.transform.position);
		yield return new WaitForSeconds(0.2f);
		if (SaveMeButton) {
			// The check uses the manager's SaveMePrice, not this button's own field.
			if (manager.Money >= manager.SaveMePrice) {
				manager.SaveButtonPressed();
			}
		}
	}

	public virtual void PlayPressed ()
	{
		manager.StartGame();
		manager.SinglePlayer = true;
	}
}
