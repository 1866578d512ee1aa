/*
 * On click, passes its inspector colour to playsetting._SetCarColor, which applies and saves it.
 */
using UnityEngine;

public class setcolorBUtton : MonoBehaviour
{
	public playsetting setting;
	public Color32 color;
    public void OnClick()
    {
		setting._SetCarColor(color);
    }
}
