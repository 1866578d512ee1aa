/*
 * Drives the main menu. It keeps theme unlocks in step with saved level progress, fills the
 * per-theme progress labels, picks a first-run language and RTS setting, prompts for a rating
 * every so often, and fades its sub-panels in and out. Awake runs checkThms and the rating
 * counter. Start then fills the labels through initInfos, which calls checkThms again. Progress
 * uses the same PlayerPrefs keys as the level scenes: Tn marks theme n open, and "n_m" marks level
 * m of theme n unlocked. Levels start through the LOADER object's loadingCode.openLevel.
 */
using UnityEngine;

public class mainmenu : MonoBehaviour
{
    [Header("GUi panels")]
    public GameObject settingPanel;
    public GameObject infoPanel;
    public GameObject levelSelectPanel;
    /// <summary>
    /// Progress labels for themes 1 to 7, filled by initInfos.
    /// </summary>
    public UILabel tm01_info;
    public UILabel tm02_info;
    public UILabel tm03_info;
    public UILabel tm04_info;
    public UILabel tm05_info;
    public UILabel tm06_info;
    public UILabel tm07_info;
    public GameObject ratePopup;

    [Header("Theme Panels")]
    public thmButton thm_02;
    public thmButton thm_03;
    public thmButton thm_04;
    public thmButton thm_05;
    public thmButton thm_06;
    public thmButton thm_07;


    GameObject LOADER;
    // Use this for initialization
    void Awake()
    {

        checkThms();
        // While RATE is 0, OPNCOUNT counts menu loads. Loads 1 to 10 raise it from 0 to 10, and
        // the 11th load sees 10, resets it and shows the rate popup.
        if (PlayerPrefs.GetInt("RATE", 0) == 0)
        {

            int x = PlayerPrefs.GetInt("OPNCOUNT", 0);
            if (x == 10)
            {
                PlayerPrefs.SetInt("OPNCOUNT", 0);
                ratePopup.SetActive(true);
            }
            else
            {
                PlayerPrefs.SetInt("OPNCOUNT", x + 1);
            }

        }

        // Removes the sound object that a level scene creates, so it does not carry into the menu;
        // levelControl.Start creates a new one in the next level.
        if (GameObject.Find("DontDestroySound") != null)
        {
            Destroy(GameObject.Find("DontDestroySound"));
        }
        // Theme 1 and its level 1 are opened on every load, including the first run.
        PlayerPrefs.SetInt("T1", 1);
        PlayerPrefs.SetInt("1_1", 1);
        // The LOADER object must be in the scene for ClickFastStart to work.
        LOADER = GameObject.Find("LOADER");
       
    }
    appnext.Interstitial interstitial;
    appnext.FullscreenVideo video;

    void Start()
    {
        initInfos();
        // The language is picked only on the first run; on later runs SETLANGUAGE is 1 and this
        // block is skipped.
        if (PlayerPrefs.GetInt("SETLANGUAGE", 0) == 0)
        {
			PlayerPrefs.SetInt("SETLANGUAGE",1);
				// Eight system languages are matched; any other language falls back to English.
				if(Application.systemLanguage == SystemLanguage.Turkish){
					Localization.language = SystemLanguage.Turkish.ToString();
				}
				else if(Application.systemLanguage == SystemLanguage.English ){
					Localization.language = SystemLanguage.English.ToString();
				}
				else if(Application.systemLanguage == SystemLanguage.Portuguese ){
					Localization.language = SystemLanguage.Portuguese.ToString();
				}
				else if(Application.systemLanguage == SystemLanguage.Russian ){
					Localization.language = SystemLanguage.Russian.ToString();
				}
				else if(Application.systemLanguage == SystemLanguage.French ){
					Localization.language = SystemLanguage.French.ToString();
				}
				else if(Application.systemLanguage == SystemLanguage.Spanish ){
					Localization.language = SystemLanguage.Spanish.ToString();
				}
				else if(Application.systemLanguage == SystemLanguage.Italian ){
					Localization.language = SystemLanguage.Italian.ToString();
				}
				else if(Application.systemLanguage == SystemLanguage.German ){
					Localization.language = SystemLanguage.German.ToString();
				}
				else{
					Localization.language = SystemLanguage.English.ToString();
				}
            
        }

        // On the first run only, RTS is set from screen width: 1200 pixels or wider gives 0,
        // narrower gives 1. mainsetting later uses this value as an index into rtsPopup's items.
        if (PlayerPrefs.GetInt("FIRST_SHADOW", 0) == 0)
        {
            PlayerPrefs.SetInt("FIRST_SHADOW", 1);
            if (Screen.width >= 1200)
            {
                PlayerPrefs.SetInt("RTS", 0);
            }
            else
            {
                PlayerPrefs.SetInt("RTS", 1);
            }
        }

    }


    public void Click_OpenSetting()
    {
        // Resets the tween, then fades the panel in over 0.3 s.
        settingPanel.GetComponent<TweenAlpha>().from = 0;
        settingPanel.GetComponent<TweenAlpha>().to = 1;
        settingPanel.GetComponent<TweenAlpha>().duration = .3f;
        settingPanel.GetComponent<TweenAlpha>().ResetToBeginning();
        settingPanel.GetComponent<TweenAlpha>().Play(true);
        // Cancels a close still pending from Click_CloseSetting, so a quick reopen is not hidden
        // when that timer fires.
        CancelInvoke("InvokeCloseSetting");
        settingPanel.SetActive(true);

    }

    public void Click_CloseSetting()
    {
        settingPanel.GetComponent<TweenAlpha>().from = 1;
        settingPanel.GetComponent<TweenAlpha>().to = 0;
        settingPanel.GetComponent<TweenAlpha>().duration = .3f;
        settingPanel.GetComponent<TweenAlpha>().ResetToBeginning();
        settingPanel.GetComponent<TweenAlpha>().Play(true);
        // Deactivation waits 0.4 s, so it happens just after the 0.3 s fade-out ends.
        Invoke("InvokeCloseSetting", .4f);
    }
    void InvokeCloseSetting()
    {
        settingPanel.SetActive(false);
    }

    public void Click_OpenInfo()
    {
        infoPanel.GetComponent<TweenAlpha>().from = 0;
        infoPanel.GetComponent<TweenAlpha>().to = 1;
        infoPanel.GetComponent<TweenAlpha>().duration = .3f;
        infoPanel.GetComponent<TweenAlpha>().ResetToBeginning();
        infoPanel.GetComponent<TweenAlpha>().Play(true);
        // Same pending-close cancel as the settings panel.
        CancelInvoke("InvokeCloseInfo");
        infoPanel.SetActive(true);

    }

    public void Click_CloseInfo()
    {
        infoPanel.GetComponent<TweenAlpha>().from = 1;
        infoPanel.GetComponent<TweenAlpha>().to = 0;
        infoPanel.GetComponent<TweenAlpha>().duration = .3f;
        infoPanel.GetComponent<TweenAlpha>().ResetToBeginning();
        infoPanel.GetComponent<TweenAlpha>().Play(true);
        Invoke("InvokeCloseInfo", .4f);
    }

     void InvokeCloseInfo()
    {
        infoPanel.SetActive(false);
    }


    

	

    public void Click_Thm(int index)
    {
       
        // Opens the level-select panel with the same 0.3 s fade-in and pending-close cancel as the
        // other panels.
        levelSelectPanel.GetComponent<TweenAlpha>().from = 0;
        levelSelectPanel.GetComponent<TweenAlpha>().to = 1;
        levelSelectPanel.GetComponent<TweenAlpha>().duration = .3f;
        levelSelectPanel.GetComponent<TweenAlpha>().ResetToBeginning();
        levelSelectPanel.GetComponent<TweenAlpha>().Play(true);
        CancelInvoke("InvokeCloseLevels");
        levelSelectPanel.SetActive(true);
    }

    public void Click_CloseLevelSelect()
    {
        levelSelectPanel.GetComponent<TweenAlpha>().from = 1;
        levelSelectPanel.GetComponent<TweenAlpha>().to = 0;
        levelSelectPanel.GetComponent<TweenAlpha>().duration = .3f;
        levelSelectPanel.GetComponent<TweenAlpha>().ResetToBeginning();
        levelSelectPanel.GetComponent<TweenAlpha>().Play(true);
        Invoke("InvokeCloseLevels", .4f);
    }
    void InvokeCloseLevels()
    {
        levelSelectPanel.SetActive(false);
    }

    /// <summary>
    /// Resumes from saved progress, so ATM 3 with ALV 12 loads "T3_L12".
    /// </summary>
    public void ClickFastStart()
    {
        int tm = PlayerPrefs.GetInt("ATM", 1);
        int lv = PlayerPrefs.GetInt("ALV", 1);
        LOADER.GetComponent<loadingCode>().openLevel("T" + tm + "_L" + lv.ToString("00"));
    }

    /// <summary>
    /// Fills each open theme's label with "70/x", where x is the number of unlocked levels counted
    /// from level 1 up to the first gap.
    /// </summary>
    void initInfos()
    {
        // Runs checkThms first, so themes it opens get their labels filled in this same pass.
        checkThms();

        if (PlayerPrefs.GetInt("T1", 0) == 1)
        {
            int x = 0;
            // The label is written when the loop meets the first key that is not set. Levels 1–12
            // set and 13 unset gives "70/12".
            for (int i = 1; i != 72; i++)
            {
                if (PlayerPrefs.GetInt("1_" + i, 0) == 1)
                {
                    x++;
                }
                else
                {
                    tm01_info.text = "70" + "/" + x;
                    break;
                }
            }
        }

        // Themes 2 to 7 repeat the same count, each under its own key prefix.
        if (PlayerPrefs.GetInt("T2", 0) == 1)
        {
            int x = 0;
            for (int i = 1; i != 72; i++)
            {
                if (PlayerPrefs.GetInt("2_" + i, 0) == 1)
                {
                    x++;
                }
                else
                {
                    tm02_info.text = "70" + "/" + x;
                    break;
                }
            }
        }
        if (PlayerPrefs.GetInt("T3", 0) == 1)
        {
            int x = 0;
            for (int i = 1; i != 72; i++)
            {
                if (PlayerPrefs.GetInt("3_" + i, 0) == 1)
                {
                    x++;
                }
                else
                {
                    tm03_info.text = "70" + "/" + x;
                    break;
                }
            }
        }
        if (PlayerPrefs.GetInt("T4", 0) == 1)
        {
            int x = 0;
            for (int i = 1; i != 72; i++)
            {
                if (PlayerPrefs.GetInt("4_" + i, 0) == 1)
                {
                    x++;
                }
                else
                {
                    tm04_info.text = "70" + "/" + x;
                    break;
                }
            }
        }
        if (PlayerPrefs.GetInt("T5", 0) == 1)
        {
            int x = 0;
            for (int i = 1; i != 72; i++)
            {
                if (PlayerPrefs.GetInt("5_" + i, 0) == 1)
                {
                    x++;
                }
                else
                {
                    tm05_info.text = "70" + "/" + x;
                    break;
                }
            }
        }
        if (PlayerPrefs.GetInt("T6", 0) == 1)
        {
            int x = 0;
            for (int i = 1; i != 72; i++)
            {
                if (PlayerPrefs.GetInt("6_" + i, 0) == 1)
                {
                    x++;
                }
                else
                {
                    tm06_info.text = "70" + "/" + x;
                    break;
                }
            }
        }
        if (PlayerPrefs.GetInt("T7", 0) == 1)
        {
            int x = 0;
            for (int i = 1; i != 72; i++)
            {
                if (PlayerPrefs.GetInt("7_" + i, 0) == 1)
                {
                    x++;
                }
                else
                {
                    tm07_info.text = "70" + "/" + x;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Opens later themes from a running total of unlocked level keys. For each open theme, every
    /// set key from 1 to 71 is counted, and gaps do not stop the count. After each theme is
    /// counted, the total is tested against the next theme's threshold.
    /// </summary>
    void checkThms()
    {
        int tmCount = 0;
        // Theme 1 is counted only when T1 is 1. Awake sets T1 after its own call to this method,
        // and the second call from initInfos then sees it.
        if (PlayerPrefs.GetInt("T1", 0) == 1)
        {
            for (int i = 1; i != 72; i++)
            {
                if (PlayerPrefs.GetInt("1_" + i, 0) == 1)
                {
                    tmCount++;
                }

            }
        }

        // Theme 1 with 66 set keys gives 66, which is over 64. Theme 2 and its level 1 open, so
        // the theme 2 scan below adds at least 1, bringing the total to 67.
        if (tmCount > 64)
        {
            PlayerPrefs.SetInt("T2", 1);
            PlayerPrefs.SetInt("2_1", 1);
            thm_02.unlockTHM();

            // EVENT_T2 limits the analytics event to one send, across both checkThms calls and
            // later runs.
            if (PlayerPrefs.GetInt("EVENT_T2", 0) == 0)
            {
                PlayerPrefs.SetInt("EVENT_T2", 1);
                GoogleAnalytics.Client.SendEventHit("OPEN_THEME", "THEME_02", "OPEN");
            }

        }
        // Each theme is counted only after the check above it, so a theme opened there already
        // counts toward the next threshold.
        if (PlayerPrefs.GetInt("T2", 0) == 1)
        {
            for (int i = 1; i != 72; i++)
            {
                if (PlayerPrefs.GetInt("2_" + i, 0) == 1)
                {
                    tmCount++;
                }

            }
        }
        // The remaining thresholds are 129 for theme 3, 184 for theme 4, 239 for theme 5, 299 for
        // theme 6 and 359 for theme 7.
        if (tmCount > 129)
        {
            PlayerPrefs.SetInt("T3", 1);
            PlayerPrefs.SetInt("3_1", 1);
            thm_03.unlockTHM();
            if (PlayerPrefs.GetInt("EVENT_T3", 0) == 0)
            {
                PlayerPrefs.SetInt("EVENT_T3", 1);
                GoogleAnalytics.Client.SendEventHit("OPEN_THEME", "THEME_03", "OPEN");
            }
        }
        if (PlayerPrefs.GetInt("T3", 0) == 1)
        {
            for (int i = 1; i != 72; i++)
            {
                if (PlayerPrefs.GetInt("3_" + i, 0) == 1)
                {
                    tmCount++;
                }

            }
        }
        if (tmCount > 184)
        {
            PlayerPrefs.SetInt("T4", 1);
            PlayerPrefs.SetInt("4_1", 1);
            thm_04.unlockTHM();
            if (PlayerPrefs.GetInt("EVENT_T4", 0) == 0)
            {
                PlayerPrefs.SetInt("EVENT_T4", 1);
                GoogleAnalytics.Client.SendEventHit("OPEN_THEME", "THEME_04", "OPEN");
            }
        }
        if (PlayerPrefs.GetInt("T4", 0) == 1)
        {
            for (int i = 1; i != 72; i++)
            {
                if (PlayerPrefs.GetInt("4_" + i, 0) == 1)
                {
                    tmCount++;
                }

            }
        }
        if (tmCount > 239)
        {
            PlayerPrefs.SetInt("T5", 1);
            PlayerPrefs.SetInt("5_1", 1);
            thm_05.unlockTHM();
            if (PlayerPrefs.GetInt("EVENT_T5", 0) == 0)
            {
                PlayerPrefs.SetInt("EVENT_T5", 1);
                GoogleAnalytics.Client.SendEventHit("OPEN_THEME", "THEME_05", "OPEN");
            }
        }

        if (PlayerPrefs.GetInt("T5", 0) == 1)
        {
            for (int i = 1; i != 72; i++)
            {
                if (PlayerPrefs.GetInt("5_" + i, 0) == 1)
                {
                    tmCount++;
                }

            }
        }

        if (tmCount > 299)
        {
            PlayerPrefs.SetInt("T6", 1);
            PlayerPrefs.SetInt("6_1", 1);
            thm_06.unlockTHM();
            if (PlayerPrefs.GetInt("EVENT_T6", 0) == 0)
            {
                PlayerPrefs.SetInt("EVENT_T6", 1);
                GoogleAnalytics.Client.SendEventHit("OPEN_THEME", "THEME_06", "OPEN");
            }
        }

        if (PlayerPrefs.GetInt("T6", 0) == 1)
        {
            for (int i = 1; i != 72; i++)
            {
                if (PlayerPrefs.GetInt("6_" + i, 0) == 1)
                {
                    tmCount++;
                }

            }
        }
        if (tmCount > 359)
        {
            PlayerPrefs.SetInt("T7", 1);
            PlayerPrefs.SetInt("7_1", 1);
            thm_07.unlockTHM();
            if (PlayerPrefs.GetInt("EVENT_T7", 0) == 0)
            {
                PlayerPrefs.SetInt("EVENT_T7", 1);
                GoogleAnalytics.Client.SendEventHit("OPEN_THEME", "THEME_07", "OPEN");
            }
        }
    }

    public void clickRate()
    {

        // Setting RATE to 1 stops the open counter in Awake, so the popup is not shown again.
        PlayerPrefs.SetInt("RATE", 1);
        ratePopup.SetActive(false);
        // Opens the app's store page.
        Application.OpenURL("market://details?id=com.obsaren.parking_cardriver4");

    }

    public void clickMoreGame()
    {
        serverstatics.ShowVideoAdd();
    }
    public void clickExbutton()
    {
		// Opens a different store page.
		Application.OpenURL("market://details?id=com.obsaren.cardriver3");
    }

    public void clickRateClose()
    {
        // Closing without rating leaves RATE at 0, so the popup returns on the 11th menu load
        // after this one.
        ratePopup.SetActive(false);
    }

    public void clicExit()
    {
        // Exits the application.
        Application.Quit();
    }


   
}
