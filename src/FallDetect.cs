/*
 * When the player enters this trigger, it adds one to the crash count stored in PlayerPrefs and
 * reloads the current scene, so the count outlives the restart.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class FallDetect : MonoBehaviour
{
  

	void Start ()
    {
      
    }

	public void OnTriggerEnter( Collider col )
    {
        if(col.tag == "Player")
        {
            int Crash = PlayerPrefs.GetInt("Car_crash");
            Crash++;
            PlayerPrefs.SetInt("Car_crash", Crash);

            Application.LoadLevel(Application.loadedLevel);
        }	
	}
}
