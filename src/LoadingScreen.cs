using UnityEngine;

/// <summary>
/// Loading scene: counts loadingVariable up by one each frame and, at 100, loads the main menu when
/// the "LoadingScreen" flag is set (and clears it), otherwise the level.
/// </summary>
public class LoadingScreen : MonoBehaviour
{
    public static int loadingVariable;

    void Update()
    {
        loadingVariable++;
        if (loadingVariable >= 100)
        {
            if (PlayerPrefs.GetInt("LoadingScreen") == 1)
            {
                PlayerPrefs.SetInt("LoadingScreen", 0);
                Application.LoadLevel(0);
            }
            else
            {
                Application.LoadLevel(1);
            }
        }
    }
}
