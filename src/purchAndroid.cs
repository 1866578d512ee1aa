/*
 * Handles Google Play theme purchases. Start initialises GoogleIAB with the key. The
 * billing-supported callback queries the six theme SKUs, and both the inventory result and a
 * successful purchase feed each purchase through unlockThm to the matching thmButton. The handlers
 * attach to static events in OnEnable and detach in OnDisable, so a disabled or destroyed
 * component stops receiving callbacks.
 */
using System;
using System.Collections.Generic;
using Prime31;
using UnityEngine;

public class purchAndroid : MonoBehaviour
{
	public thmButton thm_2,thm_3,thm_4,thm_5,thm_6,thm_7;
	/// <summary>
	/// Position matters: entry i unlocks thm_(i+2) in unlockThm.
	/// </summary>
	private string[] thm_IAB = new string[]{ "theme_2", "theme_3", "theme_4", "theme_5", "theme_6", "theme_7" };
	private string key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
	
	void OnEnable()
	{
		GoogleIABManager.billingNotSupportedEvent += this.GoogleIABManager_billingNotSupportedEvent;
		GoogleIABManager.billingSupportedEvent += this.GoogleIABManager_billingSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += GoogleIABManager_queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += GoogleIABManager_queryInventoryFailedEvent;
		GoogleIABManager.purchaseSucceededEvent += this.GoogleIABManager_purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += GoogleIABManager_purchaseFailedEvent;
	}


    /// <summary>
    /// Only the first argument is logged; no theme changes state.
    /// </summary>
    private void GoogleIABManager_purchaseFailedEvent(string arg1, int arg2)
    {
        Debug.Log("Purchase : " + arg1);
    }

    private void GoogleIABManager_purchaseSucceededEvent(GooglePurchase obj)
    {
        unlockThm(obj);
    }

    void OnDisable()
	{
		GoogleIABManager.billingNotSupportedEvent -= this.GoogleIABManager_billingNotSupportedEvent;
		GoogleIABManager.billingSupportedEvent -= this.GoogleIABManager_billingSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= GoogleIABManager_queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= GoogleIABManager_queryInventoryFailedEvent;
		GoogleIABManager.purchaseSucceededEvent -= this.GoogleIABManager_purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent -= GoogleIABManager_purchaseFailedEvent;
    }
	
	private void GoogleIABManager_queryInventoryFailedEvent(string obj)
	{
		Debug.Log("Query Inventory Failed");
	}
	
	private void GoogleIABManager_queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		Debug.Log("### SKUS OK " + purchases.Count + " " + skus.Count);
		for (int i = 0; i != skus.Count; i++)
		{
			Debug.Log(skus[i].productId);
		}
		// Every owned purchase returned is unlocked again, so locally cleared unlock flags are
		// restored on each query.
		for (int j = 0; j != purchases.Count; j++)
		{
			this.unlockThm(purchases[j]);
			Debug.Log("Buy Ok = " + purchases[j].productId);
		}
		
	}

	private void GoogleIABManager_billingSupportedEvent()
	{
		Debug.Log("Bling Ok");
		// Inventory is queried only after billing is reported as supported.
		GoogleIAB.queryInventory(this.thm_IAB);
	}
	
	private void GoogleIABManager_billingNotSupportedEvent(string obj)
	{
		Debug.Log("Bling Not Supported");
	}

	/// <summary>
	/// Matches productId against thm_IAB in order, so "theme_4" unlocks thm_4; ids not in the list
	/// are ignored.
	/// </summary>
	private void unlockThm(GooglePurchase purchases)
	{
		if (purchases.productId == this.thm_IAB[0])
		{
			this.thm_2.unlockTHM();
		}
		else if (purchases.productId == this.thm_IAB[1])
		{
			this.thm_3.unlockTHM();
		}
		else if (purchases.productId == this.thm_IAB[2])
		{
			this.thm_4.unlockTHM();
		}
		else if (purchases.productId == this.thm_IAB[3])
		{
			this.thm_5.unlockTHM();
		}
		else if (purchases.productId == this.thm_IAB[4])
		{
			this.thm_6.unlockTHM();
		}
		else if (purchases.productId == this.thm_IAB[5])
		{
			this.thm_7.unlockTHM();
		}
	}


    private void Start()
    {
        // Unity runs OnEnable before Start, so the handlers are already attached when init
        // triggers the billing callbacks.
        GoogleIAB.init(key);
    }

}
