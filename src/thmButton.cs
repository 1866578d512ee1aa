/*
 * Theme button whose owned state is the PlayerPrefs flag "T<thmIndex>" = 1. A click on an owned
 * theme saves it as ATM and applies it through menuItem; otherwise it starts a Google Play
 * purchase of purchasesID. Start and unlockTHM hide lookObj when the theme is owned. unlockTHM is
 * what purchAndroid calls after a purchase.
 */
using Prime31;
using UnityEngine;

public class thmButton : MonoBehaviour
{
	public int thmIndex = 0;
	public mainmenu menuItem;
	public GameObject lookObj;
	public string purchasesID;
    
    public void OnClick()
    {
        if (PlayerPrefs.GetInt("T" + this.thmIndex.ToString(), 0) == 1)
        {
			PlayerPrefs.SetInt("ATM",this.thmIndex);
            this.menuItem.Click_Thm(this.thmIndex);
        }
        else
        {
			GoogleIAB.purchaseProduct(this.purchasesID);
        }
    }

    private void Start()
    {
		if (PlayerPrefs.GetInt("T" + this.thmIndex.ToString(), 0) == 1)
        {
            this.lookObj.SetActive(false);
        }
        else
        {
			this.lookObj.SetActive(true);
        }
    }

    public void unlockTHM()
    {
		PlayerPrefs.SetInt("T" + this.thmIndex.ToString(), 1);
		// Also sets "<index>_1", so index 3 writes both "T3" and "3_1".
		PlayerPrefs.SetInt(this.thmIndex.ToString() + "_1", 1);
		// Re-reads the flag just written, so lookObj is hidden here.
		if (PlayerPrefs.GetInt("T" + this.thmIndex.ToString(), 0) == 1)
        {
            this.lookObj.SetActive(false);
        }
        else
        {
            this.lookObj.SetActive(true);
        }
    }
}
