/*
 * Each time it is enabled, anchors to the top left with a 0.035 margin when ANCHOR is 0, and
 * otherwise to the top right with -0.035. ANCHOR is the control style index that playsetting
 * saves.
 */
using UnityEngine;

public class smartAnchor : MonoBehaviour
{
	private void OnEnable()
	{
		if (PlayerPrefs.GetInt("ANCHOR", 0) == 0)
		{
            this.GetComponent<UIAnchor>().side = UIAnchor.Side.TopLeft;
            this.GetComponent<UIAnchor>().relativeOffset.x = 0.035f;
            this.GetComponent<UIAnchor>().enabled = true;
		}
		else
		{
            this.GetComponent<UIAnchor>().side = UIAnchor.Side.TopRight;
            this.GetComponent<UIAnchor>().relativeOffset.x = -0.035f;
            this.GetComponent<UIAnchor>().enabled = true;
		}
	}
}
