using UnityEngine;

/// <summary>
/// Run timer of a level: counts from 0 when its scene starts and saves the whole minutes and the
/// seconds within the minute, which the finishing line pays by.
/// </summary>
public class Timer : MonoBehaviour
{
    float time;

    void Update()
    {
        time += Time.deltaTime;
        PlayerPrefs.SetInt("Minutes", (int)(time / 60));
        PlayerPrefs.SetInt("Seconds", (int)(time % 60));
    }
}
