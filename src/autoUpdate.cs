/*
 * At Start, downloads a text file and, if its version number exceeds bundleVersion, shows
 * messageBox with a localized message; clickGo hides it and opens the store page.
 */
using UnityEngine;
using System.Collections;
using System;
public class autoUpdate : MonoBehaviour {
	
	public int bundleVersion;
	
	public GameObject messageBox;
	public UILabel messageLB;
	
	void Start () {
		StartCoroutine(ChechUpdate());
	}
	
	IEnumerator ChechUpdate()
	{
		WWW www = new WWW("http://www.updates.example/cd4/cd4_upd.txt");
		yield return www;
		
		if (string.IsNullOrEmpty(www.error))
		{
			// The text is read as colon-separated fields: version code, default message, then
			// Turkish message; Convert.ToInt32 throws if the first field is not an integer.
			string[] parse = www.text.Split(':');
			int versionCode = System.Convert.ToInt32(parse[0]);
			
			if (bundleVersion < versionCode)
			{
				if(Application.systemLanguage == SystemLanguage.Turkish){
					messageLB.text = parse[2];
				}else{
					messageLB.text = parse[1];
				}
				
				messageBox.SetActive(true);
				
			}
		}
	}
	
	public void clickClose(){
		messageBox.SetActive(false);
	}
	
	public void clickGo(){
		messageBox.SetActive(false);
		Application.OpenURL("market://details?id=com.example.parking_cardriver4");
	}
}
