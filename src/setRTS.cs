/*
 * Gives this object's Light hard shadows when saved RTS is 0, the default, and no shadows
 * otherwise.
 */
using UnityEngine;

public class setRTS : MonoBehaviour
{
    private void Start()
    {
        Light component = base.GetComponent<Light>();
        if (PlayerPrefs.GetInt("RTS", 0) == 0)
        {
            component.shadows = LightShadows.Hard;
        }
        else
        {
            component.shadows = LightShadows.None;
        }
    }
}
