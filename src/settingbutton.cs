/*
 * On click, finds LevelManager by name each time and sends it ClickSetting.
 */
using UnityEngine;

public class settingbutton : MonoBehaviour
{
	private GameObject LevelManager;

    private void OnClick()
    {
        this.LevelManager = GameObject.Find("LevelManager");
        this.LevelManager.SendMessage("ClickSetting");
    }
}
