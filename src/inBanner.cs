/*
 * Downloads a '*'-separated record at start. If its first field is "1", it fetches the image from
 * the third field, shows it at its own size and enables the panel. Clicks then log an analytics
 * event and open the fourth field's link.
 */
using UnityEngine;
using System.Collections;

public class inBanner : MonoBehaviour {
	
	public UITexture bannerTexture;
	public GameObject bannerPanel;
	string bannerName,linkURL,imageURL;

	string en="0";
	// Use this for initialization
	IEnumerator Start()
	{
		var url = "http://www.banners.example/cd4/cd4_banner.txt"; 
		WWW www = new WWW(url);
		yield return www;
		// On a failed record download nothing changes: the panel keeps its state and en stays "0".
		if(string.IsNullOrEmpty(www.error))
			
		{
			// Fields: 0 is the enable flag, 1 the banner name, 2 the image address, 3 the click
			// link.
			string[] parseData=www.text.Split('*');
			en=parseData[0];
			if(parseData[0]=="1")
			{
				bannerName=parseData[1];
				imageURL=parseData[2];
				linkURL=parseData[3];
				
				// The panel stays hidden when the image cannot be downloaded.
				WWW img = new WWW(imageURL);
				yield return img;
				
				if(!string.IsNullOrEmpty(img.error))
				{
					bannerPanel.SetActive(false);
					yield break;
				}
				bannerTexture.mainTexture= img.texture;
				bannerTexture.width= img.texture.width;
				bannerTexture.height= img.texture.height;
				bannerPanel.SetActive(true);
			}
			else
			{
				bannerPanel.SetActive(false);
			}
		}
	}
	
	void OnClick()
	{
		// en is "1" only after an enabled record arrives, so clicks before that do nothing.
		if(en=="1")
		{
			GoogleAnalytics.Client.SendEventHit("In Banner",bannerName,"Click",0,false);
			Application.OpenURL(linkURL);
		}
	}
}
