using UnityEngine;

/// <summary>
/// Shows a loading screen and fills the progress bar while a scene loads in the background.
/// </summary>
public class loadingCode : MonoBehaviour
{

    public GameObject loaderBack;
    public UIProgressBar ldr;


    float startCount;

    AsyncOperation async = null; // When assigned, load is in progress.
    bool isEn = false;

    // Update is called once per frame
    void Update()
    {

        // isEn is set only after async is assigned, so Update never reads async while it is null.
        if (isEn)
        {

            ldr.value = async.progress;
        }
    }

    /// <summary>
    /// The scene named here must be in the build, or the load fails.
    /// </summary>
    public void openLevel(string lvName)
    {
        Debug.Log("LV " + lvName);
        loaderBack.SetActive(true);
        async = Application.LoadLevelAsync(lvName);
        isEn = true;
    }
  
}
