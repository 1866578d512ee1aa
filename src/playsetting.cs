/*
 * Settings menu that restores the saved control style, control choice and wheel size on Start and
 * writes each one back to PlayerPrefs when the UI changes. Keys used are ANCHOR, CONTROL and
 * WSIZE, plus per-channel car colour keys prefixed with the material name.
 */
using UnityEngine;

public class playsetting : MonoBehaviour
{
    [Header("Menu item")]
    public levelControl LevelManager;
	
	[Header("Car Body Material")]
	public Material carBody;
	
	[Header("Direksiyon items")]
	public UILabel small,medium,big;
    public UISprite smallSprite,mediumSprite,bigSprite;

    [Header("Comboboxes")]
	public UIPopupList controlStyle,controlSelect,sfx,music;

    private void Awake()
    {
        // Replaces any inspector value; throws if no object named LevelManager exists.
        LevelManager = GameObject.Find("LevelManager").GetComponent<levelControl>();
    }

    private void Start()
    {
        int n = PlayerPrefs.GetInt("ANCHOR", 0);
        // The saved index is used directly, so an index at or beyond items.Count throws.
        this.controlStyle.value = this.controlStyle.items[n];
        n = PlayerPrefs.GetInt("CONTROL", 0);
        this.controlSelect.value = this.controlSelect.items[n];
        // WSIZE defaults to 2, so a first run highlights medium; any value outside 1–3 leaves the
        // labels as they were set up in the editor.
        n = PlayerPrefs.GetInt("WSIZE", 2);
        if (n == 1)
        {
            this.clickSize1();
        }
        else if (n == 2)
        {
            this.clickSize2();
        }
        else if (n == 3)
        {
            this.clickSize3();
        }
    }

    /// <summary>
    /// Each clickSizeN marks one option with a yellow label and full-alpha sprite, dims the other
    /// two to 0.5 alpha, and saves N.
    /// </summary>
    public void clickSize1()
    {
        this.small.color = Color.yellow;
        this.medium.color = Color.white;
        this.big.color = Color.white;
        this.smallSprite.alpha = 1f;
        this.mediumSprite.alpha = 0.5f;
        this.bigSprite.alpha = 0.5f;
        PlayerPrefs.SetInt("WSIZE", 1);
    }

    public void clickSize2()
    {
        this.small.color = Color.white;
        this.medium.color = Color.yellow;
        this.big.color = Color.white;
        this.smallSprite.alpha = 0.5f;
        this.mediumSprite.alpha = 1f;
        this.bigSprite.alpha = 0.5f;
        PlayerPrefs.SetInt("WSIZE", 2);
    }

    public void clickSize3()
    {
        this.small.color = Color.white;
        this.medium.color = Color.white;
        this.big.color = Color.yellow;
        this.smallSprite.alpha = 0.5f;
        this.mediumSprite.alpha = 0.5f;
        this.bigSprite.alpha = 1f;
        PlayerPrefs.SetInt("WSIZE", 3);
    }

	public void SelectControlSelect()
	{
		// Finds the index of the selected text; the first match wins if items repeat, and nothing
		// is saved if there is no match.
		for (int i = 0; i != this.controlSelect.items.Count; i++)
		{
			if (this.controlSelect.items[i] == this.controlSelect.value)
			{
				PlayerPrefs.SetInt("CONTROL", i);
				Debug.Log(this.controlSelect.value);
				return;
			}
		}
	}

	public void SelectControlStyle()
	{
		for (int i = 0; i != this.controlStyle.items.Count; i++)
		{
			if (this.controlStyle.items[i] == this.controlStyle.value)
			{
				PlayerPrefs.SetInt("ANCHOR", i);
				return;
			}
		}
	}

	public void SelectSFX()
	{
	}

	public void SelectMUSIC()
	{
	}
	
	/// <summary>
	/// Color32 channels are bytes, so (255,128,0) is saved as 255, 128 and 0 under "&lt;material
	/// name&gt;_R", "_G" and "_B". Renaming the material loses the link to stored colours.
	/// </summary>
	public void _SetCarColor(Color32 newColor)
	{
		carBody.SetColor("_Color", newColor);
		PlayerPrefs.SetInt(this.carBody.name + "_R", (int)newColor.r);
		PlayerPrefs.SetInt(this.carBody.name + "_G", (int)newColor.g);
		PlayerPrefs.SetInt(this.carBody.name + "_B", (int)newColor.b);
	}	
}
