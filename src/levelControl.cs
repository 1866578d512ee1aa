/*
 * Runs a level's end of play and its in-level menus. Finishing or crashing is latched once.
 * Finishing advances the saved progress, and the Click handlers reload or advance scenes through
 * the LOADER object. Progress lives in PlayerPrefs: ATM holds the current theme, ALV the current
 * level, and a key such as "2_6" set to 1 marks level 6 of theme 2 as unlocked. Each progress
 * change calls CheckTheme, which counts unlocked levels and opens later themes. A crash instead
 * shows the crash panel and starts a material blink on the object that was hit.
 */
using UnityEngine;

public class levelControl : MonoBehaviour
{
    [Header("GUI")]
    public GameObject GUI_onsuccess;
    public GameObject GUI_oncrash;
    public GameObject GUI_playscreen;
    public GameObject GUI_onpause;
    public GameObject GUI_setting;

    [Header("SOUND")]
    public GameObject DontDestroySound;

    [Header("Blink Material")]
    public Material blinkMaterial;
    private Material normMaterial;
    private GameObject blickObject;

    /// <summary>
    /// Only one of success or crash can become true: whichever of _OnFinish or _OnCrash runs first
    /// sets its flag and blocks the other.
    /// </summary>
    private bool success;
    private bool crash;


    public void _OnFinish()
    {
        GUI_playscreen.SetActive(false);
        if (!crash && !success)
        {
            success = true;
            GUI_onsuccess.GetComponent<guiAnm_panel>()._openPanel();

            // Levels run 1 to 70 per theme. With ATM 2 and ALV 5, the level becomes 6, key "2_6"
            // is set to 1 and ALV is saved as 6.
            int carrentLevel = PlayerPrefs.GetInt("ALV", 1);
            if (carrentLevel + 1 != 71)
            {
                carrentLevel++;
                PlayerPrefs.SetInt(PlayerPrefs.GetInt("ATM", 1) + "_" + carrentLevel, 1);
                PlayerPrefs.SetInt("ALV", carrentLevel);
                CheckTheme();
            }
            else
            {
                // At level 70 the player moves to level 1 of the next theme, up to theme 7; on
                // theme 7 level 70 no progress is saved.
                if (PlayerPrefs.GetInt("ATM", 1) < 7)
                {
                    carrentLevel = 1;
                    PlayerPrefs.SetInt("ALV", 1);
                    PlayerPrefs.SetInt("ATM", PlayerPrefs.GetInt("ATM", 1) + 1);
                    // ATM is read again after the increment, so this key marks level 1 of the new
                    // theme.
                    PlayerPrefs.SetInt(PlayerPrefs.GetInt("ATM", 1) + "_1", 1);
                    CheckTheme();
                }
            }
        }

    }

    public void _OnCrash(GameObject crashObject)
    {

        GUI_playscreen.SetActive(false);

        if (!success && !crash)
        {
            crash = true;
            GUI_oncrash.GetComponent<guiAnm_panel>()._openPanel();

            // The crash panel opens before the blink starts, so it shows even when the object has
            // no Renderer.
            startBlink(crashObject);
        }

    }

    void startBlink(GameObject crashObject)
    {
        if (crashObject.GetComponent<Renderer>() != null)
        {
            // The object's own material is kept so InvokeBlinkOff can put it back.
            normMaterial = crashObject.GetComponent<Renderer>().material;
            blickObject = crashObject;

            InvokeBlinkOn();

        }
    }

    void InvokeBlinkOn()
    {
        blickObject.GetComponent<Renderer>().material = blinkMaterial;
        // InvokeBlinkOn and InvokeBlinkOff schedule each other, so the object shows the blink
        // material for 0.3 s, then its own for 0.4 s, and the cycle repeats.
        Invoke("InvokeBlinkOff", .3f);

    }

    void InvokeBlinkOff()
    {
        blickObject.GetComponent<Renderer>().material = normMaterial;
        Invoke("InvokeBlinkOn", .4f);
    }

    public bool sfxEn = true;

    public void SfxON()
    {
        sfxEn = true;
    }
    public void SfxOFF()
    {
        sfxEn = false;
    }

    void Start()
    {
		
		// An SFX value of 0, which is also the default, means sound effects are on.
		if (PlayerPrefs.GetInt ("SFX", 0) == 0) {
			sfxEn = true;
		} else {
			sfxEn = false;
		}
		
        try
        {
            // The sound object is created only when none exists. Renaming the clone drops Unity's
            // "(Clone)" suffix, so this same Find matches it in later level scenes.
            if (GameObject.Find("DontDestroySound") == null)
            {

                (Instantiate(DontDestroySound) as GameObject).name = "DontDestroySound";
            }
            else
            {
                Debug.Log("Var");
            }
        }
        catch
        {
        }
        // Both objects are looked up by name and must exist in the scene, since UpdateAds and the
        // Click handlers reach them through GetComponent.
        addStatics = GameObject.Find("addStatics");
        LOADER = GameObject.Find("LOADER");

        addStatics.GetComponent<serverstatics>().UpdateAds();



    }
    GameObject LOADER;
    public void ClickNextSkip(bool skip = false)
    {
        
        // ClickSkipLevel calls this after advancing ALV and ATM, so the scene loaded here is the
        // level just reached.
        int carrentLevel = PlayerPrefs.GetInt("ALV", 1);
        // Theme 7 level 70 is the last level; from there the menu scene is loaded instead.
        if (PlayerPrefs.GetInt("ATM", 1) == 7 && carrentLevel == 70)
        {

            Application.LoadLevel("main");
        }
        else
        {
            PlayerPrefs.SetInt(PlayerPrefs.GetInt("ATM", 1) + "_" + carrentLevel, 1);
            PlayerPrefs.SetInt("ALV", carrentLevel);
            CheckTheme();

            // Scene names follow T<theme>_L<two-digit level>, so theme 2 level 6 loads "T2_L06".
            LOADER.GetComponent<loadingCode>().openLevel("T" + PlayerPrefs.GetInt("ATM", 1) + "_L" + carrentLevel.ToString("00"));
        }
    }

    GameObject addStatics;

    public void ClickNext()
    {

        // Works like ClickNextSkip, except that serverstatics.ShowBaby is called first.
        serverstatics.ShowBaby();
        int carrentLevel = PlayerPrefs.GetInt("ALV", 1);
        if (PlayerPrefs.GetInt("ATM", 1) == 7 && carrentLevel == 70)
        {

            Application.LoadLevel("main");
        }
        else
        {
            PlayerPrefs.SetInt(PlayerPrefs.GetInt("ATM", 1) + "_" + carrentLevel, 1);
            PlayerPrefs.SetInt("ALV", carrentLevel);
            CheckTheme();

            LOADER.GetComponent<loadingCode>().openLevel("T" + PlayerPrefs.GetInt("ATM", 1) + "_L" + carrentLevel.ToString("00"));
        }
    }

    public void ClickPause()
    {
        GUI_playscreen.SetActive(false);
        GUI_onpause.GetComponent<guiAnm_panel>()._openPanel();
        GUI_onpause.SetActive(true);
    }
    public void ClickPauseContunie()
    {
        GUI_onpause.SetActive(false);
        GUI_playscreen.SetActive(true);
    }

    public void ClickMain()
    {
        LOADER.GetComponent<loadingCode>().openLevel("main");
    }
    public void ClickRestart()
    {
        serverstatics.ShowBaby();
        int carrentLevel = PlayerPrefs.GetInt("ALV", 1);


        // Reloads the current level's scene using the same name pattern as ClickNext.
        LOADER.GetComponent<loadingCode>().openLevel("T" + PlayerPrefs.GetInt("ATM", 1) + "_L" + carrentLevel.ToString("00"));
    }

    public void ClickSkipLevel()
    {
        // ESCAPE counts the remaining skips and starts at 30 when unset. Each skip uses one, and
        // at 0 this method does nothing.
        if (PlayerPrefs.GetInt("ESCAPE", 30) > 0)
        {
            serverstatics.ShowVideoAdd();

            int s = PlayerPrefs.GetInt("ESCAPE", 30);
            s--;
            PlayerPrefs.SetInt("ESCAPE", s);

            // Advances progress the same way _OnFinish does; ClickNextSkip then loads the level
            // reached.
            int carrentLevel = PlayerPrefs.GetInt("ALV", 1);
            if (carrentLevel + 1 != 71)
            {
                carrentLevel++;
                PlayerPrefs.SetInt(PlayerPrefs.GetInt("ATM", 1) + "_" + carrentLevel, 1);
                PlayerPrefs.SetInt("ALV", carrentLevel);
                CheckTheme();
            }
            else
            {
                if (PlayerPrefs.GetInt("ATM", 1) < 7)
                {
                    carrentLevel = 1;
                    PlayerPrefs.SetInt("ALV", 1);
                    PlayerPrefs.SetInt("ATM", PlayerPrefs.GetInt("ATM", 1) + 1);
                    PlayerPrefs.SetInt(PlayerPrefs.GetInt("ATM", 1) + "_1", 1);
                    CheckTheme();
                }
            }

            ClickNextSkip();
        }
    }

    public void ClickSetting()
    {
        GUI_playscreen.SetActive(false);
        GUI_setting.GetComponent<guiAnm_panel>()._openPanel();
        GUI_setting.SetActive(true);
    }
    public void ClickCloseSetting()
    {
        GUI_playscreen.SetActive(true);
        GUI_setting.SetActive(false);
    }


    /// <summary>
    /// Totals, over themes 1 to 6, the unlocked levels counted from level 1 up to the first gap,
    /// then opens each later theme whose threshold that total passes.
    /// </summary>
    void CheckTheme()
    {
        int tmCount = 0;

        // The outer loop covers themes 1 to 6. The inner loop checks levels 1 to 70 and stops a
        // theme at the first key not set to 1.
        for (int i = 1; i != 7; i++)
        {
            for (int j = 1; j != 71; j++)
            {
                if (PlayerPrefs.GetInt(i + "_" + j, 0) == 1)
                {
                    tmCount++;
                }
                else
                {
                    break;
                }
            }
        }
        // Thresholds are over 64 for theme 2, 129 for theme 3, 184 for theme 4, 239 for theme 5,
        // 299 for theme 6 and 359 for theme 7. For example, theme 1 with levels 1–65 unlocked
        // gives 65, which opens theme 2 and its level 1.
        if (tmCount > 64)
        {
            PlayerPrefs.SetInt("T2", 1);
            PlayerPrefs.SetInt("2_1", 1);

            // The EVENT_T flag sends the analytics event only once per theme, even though the
            // unlock keys are rewritten on every call.
            if (PlayerPrefs.GetInt("EVENT_T2", 0) == 0)
            {
                PlayerPrefs.SetInt("EVENT_T2", 1);
                GoogleAnalytics.Client.SendEventHit("OPEN_THEME", "THEME_02", "OPEN");
            }
        }
        if (tmCount > 129)
        {
            PlayerPrefs.SetInt("T3", 1);
            PlayerPrefs.SetInt("3_1", 1);

            if (PlayerPrefs.GetInt("EVENT_T3", 0) == 0)
            {
                PlayerPrefs.SetInt("EVENT_T3", 1);
                GoogleAnalytics.Client.SendEventHit("OPEN_THEME", "THEME_03", "OPEN");
            }
        }
        if (tmCount > 184)
        {
            PlayerPrefs.SetInt("T4", 1);
            PlayerPrefs.SetInt("4_1", 1);
            if (PlayerPrefs.GetInt("EVENT_T4", 0) == 0)
            {
                PlayerPrefs.SetInt("EVENT_T4", 1);
                GoogleAnalytics.Client.SendEventHit("OPEN_THEME", "THEME_04", "OPEN");
            }
        }
        if (tmCount > 239)
        {
            PlayerPrefs.SetInt("T5", 1);
            PlayerPrefs.SetInt("5_1", 1);
            if (PlayerPrefs.GetInt("EVENT_T5", 0) == 0)
            {
                PlayerPrefs.SetInt("EVENT_T5", 1);
                GoogleAnalytics.Client.SendEventHit("OPEN_THEME", "THEME_05", "OPEN");
            }
        }
        if (tmCount > 299)
        {
            PlayerPrefs.SetInt("T6", 1);
            PlayerPrefs.SetInt("6_1", 1);
            if (PlayerPrefs.GetInt("EVENT_T6", 0) == 0)
            {
                PlayerPrefs.SetInt("EVENT_T6", 1);
                GoogleAnalytics.Client.SendEventHit("OPEN_THEME", "THEME_06", "OPEN");
            }
        }
        if (tmCount > 359)
        {
            PlayerPrefs.SetInt("T7", 1);
            PlayerPrefs.SetInt("7_1", 1);
            if (PlayerPrefs.GetInt("EVENT_T7", 0) == 0)
            {
                PlayerPrefs.SetInt("EVENT_T7", 1);
                GoogleAnalytics.Client.SendEventHit("OPEN_THEME", "THEME_07", "OPEN");
            }
        }


        Debug.Log("Open level " + tmCount);
    }


}
