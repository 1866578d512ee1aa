/*
 * Cycles a follow camera through preset views. Each click advances an index, and setindex writes
 * that preset's distance, height and leftright values into the CarSmoothFollow component on the
 * object named "cam". The index is kept in PlayerPrefs under "CAMIINDEX" and read back at start,
 * so the chosen view carries over between loads.
 */
using UnityEngine;

public class camswitchbutton : MonoBehaviour
{
    private GameObject cam;
    private int camIndex;

    void Start()
    {
        // Setup waits 0.2 seconds, and cam is only looked up then; setindex needs cam for every
        // preset.
        Invoke("InvokeStart", 0.2f);
    }

    void InvokeStart()
    {
        cam = GameObject.Find("cam");
        camIndex = PlayerPrefs.GetInt("CAMIINDEX", 0);
        setindex(camIndex);
    }

    /// <summary>
    /// Each click moves to the next preset. Going past 7 reaches case 8, which wraps back to preset
    /// 0.
    /// </summary>
    void OnClick()
    {
        ++camIndex;
        setindex(camIndex);
    }

    void setindex(int index)
    {
        switch (index)
        {
            case 0:
                cam.GetComponent<CarSmoothFollow>().distance = 7;
                cam.GetComponent<CarSmoothFollow>().height = 16.4f;
                cam.GetComponent<CarSmoothFollow>().leftright = 0f;
                break;
            case 1:
                cam.GetComponent<CarSmoothFollow>().distance = 5;
                cam.GetComponent<CarSmoothFollow>().height = 12.5f;
                cam.GetComponent<CarSmoothFollow>().leftright = 0f;
                break;
            case 2:
                cam.GetComponent<CarSmoothFollow>().distance = 2.5f;
                cam.GetComponent<CarSmoothFollow>().height = 18;
                cam.GetComponent<CarSmoothFollow>().leftright = 0f;
                break;
            case 3:
                cam.GetComponent<CarSmoothFollow>().distance = 2.5f;
                cam.GetComponent<CarSmoothFollow>().height = 13;
                cam.GetComponent<CarSmoothFollow>().leftright = 0f;
                break;
            case 4:
                cam.GetComponent<CarSmoothFollow>().distance = 4.5f;
                cam.GetComponent<CarSmoothFollow>().height = 11f;
                cam.GetComponent<CarSmoothFollow>().leftright = 80f;
                break;
            case 5:
                cam.GetComponent<CarSmoothFollow>().distance = 4.5f;
                cam.GetComponent<CarSmoothFollow>().height = 11f;
                cam.GetComponent<CarSmoothFollow>().leftright = -80f;
                break;
            case 6:
                cam.GetComponent<CarSmoothFollow>().distance = 10f;
                cam.GetComponent<CarSmoothFollow>().height = 20f;
                cam.GetComponent<CarSmoothFollow>().leftright = 0f;
                break;
            case 7:
                cam.GetComponent<CarSmoothFollow>().distance = 10f;
                cam.GetComponent<CarSmoothFollow>().height = 20f;
                cam.GetComponent<CarSmoothFollow>().leftright = 180f;
                break;
            // Case 8 is the wrap point. It resets camIndex to 0 and applies preset 0 through a
            // recursive call, so a click from 7 lands on the first view.
            case 8:
                camIndex = 0;
                setindex(camIndex);
                break;
            // Any other index leaves the camera settings untouched.
            default:
                break;

        }
        PlayerPrefs.SetInt("CAMIINDEX", index);


    }

}
