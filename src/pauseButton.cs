/*
 * On click, looks up LevelManager by name and sends it ClickPause.
 */
using UnityEngine;

public class pauseButton : MonoBehaviour
{
	private GameObject LevelManager;
    private void OnClick()
    {
		LevelManager = GameObject.Find("LevelManager");
		LevelManager.SendMessage("ClickPause");
    }
}
