/*
 * Shows the button panel and hides the four item groups both on enable and at start, and lets shop
 * items ask every ShopItem beneath this object to refresh its state.
 */
using UnityEngine;
using System;

[Serializable]
public class ItemsBroadcaster : MonoBehaviour
{

	public GameObject ButtonsPanel;
    public GameObject Items01;
    public GameObject Items02;
    public GameObject Items03;
    public GameObject Items04;
    
	public virtual void  OnEnable ()
	{
    	this.ButtonsPanel.SetActive(true);
       	this.Items01.SetActive(false);
       	this.Items02.SetActive(false);
       	this.Items03.SetActive(false);
       	this.Items04.SetActive(false);
	}

	public virtual void  Start ()
	{
    	this.ButtonsPanel.SetActive(true);
       	this.Items01.SetActive(false);
       	this.Items02.SetActive(false);
       	this.Items03.SetActive(false);
       	this.Items04.SetActive(false);
	}
	
	public virtual void  SetAllItemsState ()
	{
		// BroadcastMessage reaches this object and its children; DontRequireReceiver stops objects
		// without an ItemState method from logging an error.
		this.BroadcastMessage("ItemState" , SendMessageOptions.DontRequireReceiver);
	}
    
}
