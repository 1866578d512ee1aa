/*
 * Restores a material's colour from R, G and B keys named after the material, each defaulting to
 * 255, so unset keys give white.
 */
using UnityEngine;

public class materialColorMemory : MonoBehaviour
{
   public Material material;
	// Use this for initialization
	void Start ()
    {
        int r = PlayerPrefs.GetInt(material.name + "_R", 255);
        int g = PlayerPrefs.GetInt(material.name + "_G", 255);
        int b = PlayerPrefs.GetInt(material.name + "_B", 255);

        material.SetColor("_Color", new Color32((byte)r, (byte)g, (byte)b, 255));


    }
}
