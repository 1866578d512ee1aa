/*
 * Backs the settings panel. Awake shows the saved choices, and the Select methods store the index
 * of whichever item a popup now shows. Update keeps the engine's quality level equal to the saved
 * QUALITY value. Each PlayerPrefs key here holds a popup item index, so a saved value must be
 * smaller than that popup's item count. The wheel size is stored in WSIZE as 1, 2 or 3 and shown
 * by making the chosen sprite fully opaque.
 */
using UnityEngine;

public class mainsetting : MonoBehaviour
{

    [Header("Direksiyon")]
    public UISprite big;
    public UISprite medium;
    public UISprite small;

    [Header("Quality Setting")]
    public UIPopupList qualityPopup;
    public UIPopupList rtsPopup;

    [Header("Controls")]
    public UIPopupList controlStyle;
    public UIPopupList controlSelect;

    // Use this for initialization
    void Awake()
    {
        // Every saved index defaults to 0, the first item.
        int qv = PlayerPrefs.GetInt("QUALITY", 0);
        qualityPopup.value = qualityPopup.items[qv];

        int rt = PlayerPrefs.GetInt("RTS", 0);
        rtsPopup.value = rtsPopup.items[rt];

        int ca = PlayerPrefs.GetInt("ANCHOR", 0);
        controlStyle.value = controlStyle.items[ca];

        ca = PlayerPrefs.GetInt("CONTROL", 0);
        controlSelect.value = controlSelect.items[ca];

        // WSIZE defaults to 2; any value outside 1 to 3 leaves the sprites unchanged.
        int wsize = PlayerPrefs.GetInt("WSIZE", 2);
        if (wsize == 1)
        {
            clickSize1();
        }
        else if (wsize == 2)
        {

            clickSize2();
        }
        else if (wsize == 3)
        {
            clickSize3();
        }



    }



    public void SelectControlSelect()
    {
        // Finds the position of the selected text among the items; if no item matches, nothing is
        // saved.
        for (int i = 0; i != controlSelect.items.Count; i++)
        {
            if (controlSelect.items[i] == controlSelect.value)
            {
                PlayerPrefs.SetInt("CONTROL", i);
                Debug.Log(controlSelect.value);
                break;
            }
        }
    }
    public void SelectControlStyle()
    {
        for (int i = 0; i != controlStyle.items.Count; i++)
        {
            if (controlStyle.items[i] == controlStyle.value)
            {
                PlayerPrefs.SetInt("ANCHOR", i);
                break;
            }
        }
    }

    public void SelectRTS()
    {
        for (int i = 0; i != rtsPopup.items.Count; i++)
        {
            if (rtsPopup.items[i] == rtsPopup.value)
            {
                PlayerPrefs.SetInt("RTS", i);
                break;
            }
        }
    }
    int onstartAA = 0;
    public void SelectQuality()
    {
        // The first two calls on this instance only raise onstartAA; from the third call on, the
        // choice is saved.
        if (onstartAA != 2)
        {
            onstartAA++;
            return;
        }
        for (int i = 0; i != qualityPopup.items.Count; i++)
        {
            if (qualityPopup.items[i] == qualityPopup.value)
            {
                PlayerPrefs.SetInt("QUALITY", i);

                // Any of the first three items sets AA_APPLY and reloads scene 0; a higher index
                // is only saved.
                if (i == 0)
                {
                    PlayerPrefs.SetInt("AA_APPLY", 1);
                    Application.LoadLevel(0);
                }
                else if (i == 1)
                {
                    PlayerPrefs.SetInt("AA_APPLY", 1);
                    Application.LoadLevel(0);
                }
                else if (i == 2)
                {
                    PlayerPrefs.SetInt("AA_APPLY", 1);
                    Application.LoadLevel(0);
                }
                Debug.Log("QUALITY " + QualitySettings.GetQualityLevel());
                break;
            }
        }
    }

    void Update()
    {

        // Runs every frame, so a new QUALITY value takes effect on the next frame.
        int cq = PlayerPrefs.GetInt("QUALITY", 0);
        if (QualitySettings.GetQualityLevel() != cq)
        {
            QualitySettings.SetQualityLevel(cq);
        }



    }


    public void clickSize1()
    {
        // The chosen size is fully opaque and the other two are at half alpha.
        small.alpha = 1;
        medium.alpha = .5f;
        big.alpha = .5f;
        PlayerPrefs.SetInt("WSIZE", 1);

    }
    public void clickSize2()
    {
        small.alpha = .5f;
        medium.alpha = 1;
        big.alpha = .5f;
        PlayerPrefs.SetInt("WSIZE", 2);
    }

    public void clickSize3()
    {
        small.alpha = .5f;
        medium.alpha = .5f;
        big.alpha = 1;
        PlayerPrefs.SetInt("WSIZE", 3);
    }


}
