/*
 * Handles the player crossing the finish. It unlocks the next level, shows the win panel with the
 * time, the crash count and a reward picked from the stored race time, adds the reward to saved
 * earnings and resets the crash counter. The time and crash values come from PlayerPrefs written
 * elsewhere during the race. The same trigger also shows an ad from a chain of networks the first
 * time the player enters it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FinshingLine : MonoBehaviour
{

    public GameObject winPanel;
    public Text timer;
    public Text crash;
    public Text reward;
    public Image timer_yellowbar;
    public Image crash_yellowbar;
    public Image reward_yellowbar;
    float seconds;
    int car_crash;
    public float minutes;
    float reward_division;
    /// <summary>
    /// Stays true until an ad has been shown, so each entry of the player tries again until one appears.
    /// </summary>
    bool onceAd;
    

    // Use this for initialization
    public void Start()
    {
        onceAd = true;
    }

    public void OnTriggerEnter(Collider col)
    {

        // Once shown, the win panel stays active, so this check keeps a second entry from paying
        // the reward twice.
        if (this.gameObject.tag == "FinishingLine" && col.tag == "Player" && !winPanel.activeSelf)
        {
            // Level n unlocks "Level" n+1 for n from 1 to 10; any other number unlocks nothing.
            int levelNumber = PlayerPrefs.GetInt("LevelNumber");
            if (levelNumber == 1)
            {
                PlayerPrefs.SetInt("Level2", 1);
            }
            if (levelNumber == 2)
            {
                PlayerPrefs.SetInt("Level3", 1);
            }
            if (levelNumber == 3)
            {
                PlayerPrefs.SetInt("Level4", 1);
            }
            if (levelNumber == 4)
            {
                PlayerPrefs.SetInt("Level5", 1);
            }
            if (levelNumber == 5)
            {
                PlayerPrefs.SetInt("Level6", 1);
            }
            if (levelNumber == 6)
            {
                PlayerPrefs.SetInt("Level7", 1);
            }
            if (levelNumber == 7)
            {
                PlayerPrefs.SetInt("Level8", 1);
            }
            if (levelNumber == 8)
            {
                PlayerPrefs.SetInt("Level9", 1);
            }
            if (levelNumber == 9)
            {
                PlayerPrefs.SetInt("Level10", 1);
            }
            if (levelNumber == 10)
            {
                PlayerPrefs.SetInt("Level11", 1);
            }


            winPanel.SetActive(true);
            car_crash = PlayerPrefs.GetInt("Car_crash");
            crash.text = car_crash.ToString();
            seconds = PlayerPrefs.GetInt("Seconds");
            minutes = PlayerPrefs.GetInt("Minutes");

            // Runs over a minute are converted to total seconds, for example 1:20 becomes 80.
            if (minutes > 0)
            {
                minutes = minutes * 60;
                seconds = minutes + seconds;

                // With a non-negative stored second count this always holds here, since any whole
                // minute gives at least 60 seconds. From 60 to 95 seconds the reward is about 176,
                // and above 95 it is about 139.
                if (seconds >= (10 * 6))
                {
                    reward_division = 17.6f;
                    reward_division = reward_division * 10;
                }
                if (seconds > (10 * 9) + 5)
                {
                    reward_division = 13.9f;
                    reward_division = reward_division * 10;
                }
            }
            else
            {

                // Under a minute the reward falls as time grows: up to 15 pays 1120, 40 pays 591,
                // and 59 pays 235.
                if (seconds <= 15)
                {
                    reward_division = 112f;
                    reward_division = reward_division * 10;
                }

                if (seconds > 15)
                {
                    reward_division = 74.2f;
                    reward_division = reward_division * 10;
                }
                if (seconds > 30)
                {
                    reward_division = 59.1f;
                    reward_division = reward_division * 10;
                }
                if (seconds > 45)
                {
                    reward_division = 37.8f;
                    reward_division = reward_division * 10;
                }
                if (seconds > 10 * 5 + 8)
                {
                    reward_division = 23.5f;
                    reward_division = reward_division * 10;
                }
            }

            // The bar fills by seconds over 100, so 80 seconds gives 0.8.
            timer.text = seconds.ToString();
            timer_yellowbar.fillAmount = seconds / 100;

            // Dividing by 100f keeps the division in floating point; integer division would give
            // an empty bar for every count under 100.
            crash_yellowbar.fillAmount = PlayerPrefs.GetInt("Car_crash") / 100f;
            // Reset so the next race counts crashes from zero.
            PlayerPrefs.SetInt("Car_crash", 0);

            reward.text = reward_division.ToString();
            // The total is taken before reward_division is rescaled for the bar below, so earnings
            // receive the full reward.
            float total = reward_division + PlayerPrefs.GetInt("Earnings");
           

            // Rescales the reward for the bar: 1120 becomes 1.12 and then 0.0112, while 591
            // becomes 1.182 and then 0.01182.
            if(reward_division>1000)
            {
                reward_division = reward_division / 1000;
            }
            else
            {
                reward_division = reward_division / 500;
            }


            reward_yellowbar.fillAmount = reward_division / 100;
            
            Debug.Log("Earnings was: " + PlayerPrefs.GetInt("Earnings"));
            // The float total is rounded to a whole number before it is saved.
            int earnings = System.Convert.ToInt32(total);
            PlayerPrefs.SetInt("Earnings", earnings);
            Debug.Log("Earnings Becomes: " + earnings);
            Debug.Log("PlayerPrefs.GetInt (\"Level2\") " + PlayerPrefs.GetInt("Level2"));

        }
        // Ad networks are tried in a fixed order and the first ready one is shown. StartApp is the
        // fallback, so the flag is always cleared on the player's first entry.
        if(onceAd && col.tag == "Player")
        {
            if(UnityEngine.Advertisements.Advertisement.IsReady())
            {
                UnityEngine.Advertisements.Advertisement.Show();
                onceAd = false;
            }
            else if(AppLovin.IsIncentInterstitialReady())
            {
                AppLovin.ShowInterstitial();
                onceAd = false;
            }
            else if(Heyzap.HZInterstitialAd.IsAvailable())
            {
                Heyzap.HZIncentivizedAd.Show();
                onceAd = false;
            }
            else
            {
                StartApp.StartAppWrapper.showAd();
                StartApp.StartAppWrapper.loadAd();
                onceAd = false;
            }
        }

    }


}
