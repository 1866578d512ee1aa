/*
 * Persistent ad and server controller that survives scene loads. Start fetches a config string
 * from serverUrl, reports the install once, and starts a timer. The timer's Elapsed handler only
 * sets the static showEn flag. ShowBaby shows an interstitial only when showEn is set, alternating
 * the preferred network, and marks it for reload. It then restarts the timer, so ads appear at
 * most once per interval. UpdateAds reloads whatever the flags mark.
 */
using UnityEngine;
using System.Timers;

public class serverstatics : MonoBehaviour
{
	public string serverUrl,installServerUrl;
	private string AppnextModeGameId = "YOUR_APPNEXT_PLACEMENT_ID";
	private string AdmobPub = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
	private string UnityAdsID = "YOUR_UNITY_ADS_GAME_ID";
	private static appnext.FullscreenVideo fullScreenVideo = null;
	private static appnext.Interstitial interstitial = null;
	/// <summary>
	/// Static so other scripts can read or call them without a reference to this object.
	/// </summary>
	public static bool admobEnable,appnextEnable;
	public static int addRefreshTime;
	/// <summary>
	/// Flips on each shown ad to alternate which network is tried first.
	/// </summary>
	private static bool togleShow;
	/// <summary>
	/// System.Timers.Timer raises Elapsed on a thread-pool thread, so its handler only sets a flag
	/// and makes no Unity calls.
	/// </summary>
	private static Timer addTimer;
	public static bool showEn,admobUpdate,appnextUpdate,unityadsUpdate;
    private void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
    }

    private void Start()
    {
        StartCoroutine(StartServerByCodeC());
        StartCoroutine(SetInstallCount());
		
		addTimer = new Timer();
        // Hook up the Elapsed event for the timer. 
        addTimer.Elapsed += AddTimer_Elapsed;
        // 60000 ms, so the first ad is allowed 60 s after Start unless the server sets another
        // value.
        addTimer.Interval = 60000;
        
        addTimer.Start();
    }

    
    void OnDisable()
    {
        addTimer.Stop();
        addTimer.Dispose();
    }
	
    private void AddTimer_Elapsed(object sender, ElapsedEventArgs e)
    {
        // Opens one ad slot and stops the timer, making each wait a single shot until ShowBaby
        // restarts it.
        showEn = true;
        addTimer.Stop();
        return;
    }
	
    private System.Collections.IEnumerator SetInstallCount()
    {
        // installok is set only when the server answers exactly "ok", so failed reports retry on
        // later launches.
        if (PlayerPrefs.GetInt("installok", 0) == 0)
        {
            string CodeUrl = installServerUrl + "?macid=" + SystemInfo.deviceUniqueIdentifier;
            WWW www = new WWW(CodeUrl);
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                if (www.text == "ok")
                {
                    PlayerPrefs.SetInt("installok", 1);
                }
            }
        }
    }
    
    private System.Collections.IEnumerator StartServerByCodeC()
    {
        WWW www = new WWW(serverUrl);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            // Expects three colon-separated fields, as in "1:0:90": AdMob on, Appnext off, and an
            // interval of 90000 ms. Any value other than "0" enables a network. Fewer fields
            // throw, and a non-numeric third field makes Convert.ToInt32 throw.
            string[] parse = www.text.Split(':');
			if(parse[0] == "0")
			{
				admobEnable = false;
			}else {
				admobEnable = true;
			}
			if(parse[1] == "0")
			{
				appnextEnable = false;
			}else {
				appnextEnable = true;
			}
			
			addRefreshTime = System.Convert.ToInt32(parse[2]);
			// Zero or negative keeps the 60 s default.
			if(addRefreshTime > 0)
				addTimer.Interval = 1000 * addRefreshTime;
			Debug.Log("Server = " + admobEnable + ":" + appnextEnable + ":" + addRefreshTime);
			// The Appnext object is created on every platform, but ads are requested only on
			// Android.
			interstitial = new appnext.Interstitial(AppnextModeGameId);
			if (Application.platform == RuntimePlatform.Android)
			{
				if(admobEnable)
				{
					Prime31.AdMobAndroid.requestInterstital(AdmobPub);
				}
				if(appnextEnable)
				{
					interstitial.loadAd();
				}
				UnityEngine.Advertisements.Advertisement.Initialize(UnityAdsID);
			}
		}
	}

	public static void ShowVideoAdd()
	{
		UnityEngine.Advertisements.Advertisement.Show();
	}
	
	public static void ShowBaby()
	{
		// While showEn is false the call does nothing.
		if(showEn)
		{
			showEn = false;
			addTimer.Start();
			// togleShow starts false, so the first ad prefers Appnext and the second prefers
			// AdMob; each falls back to the other network when its preferred one is disabled.
			if(togleShow)
			{
				togleShow = false;
				if(admobEnable)
				{
					Prime31.AdMobAndroid.displayInterstital();
					// Marks AdMob as used so UpdateAds requests a fresh interstitial.
					admobUpdate = true;
				}else if(appnextEnable)
				{
					interstitial.showAd();
					appnextUpdate = true;
				}
			}else {
				togleShow = true;
				if(appnextEnable)
				{
					interstitial.showAd();
					appnextUpdate = true;
				}else if(admobEnable)
				{
					Prime31.AdMobAndroid.displayInterstital();
					admobUpdate = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Each flag is cleared before its reload, so one call reloads each marked network once.
	/// </summary>
	public void UpdateAds()
	{
		if(appnextUpdate)
		{
			appnextUpdate = false;
			interstitial.loadAd();
		}
		if(admobUpdate)
		{
			admobUpdate = false;
			Prime31.AdMobAndroid.requestInterstital(AdmobPub);
		}
		if(unityadsUpdate)
		{
			unityadsUpdate = false;
			UnityEngine.Advertisements.Advertisement.Initialize(UnityAdsID);
		}
	}
}
