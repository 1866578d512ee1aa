/*
 * Shows the saved current level as a zero-padded label, so level 7 reads "Level 07".
 */
using UnityEngine;

public class levelLB : MonoBehaviour
{


    // Use this for initialization
    void Awake()
    {

        GetComponent<UILabel>().text = "Level " +  PlayerPrefs.GetInt("ALV", 1).ToString("00");
      

    }

}
