/*
 * Runs a car-picker screen that steps through six cars and their feature panels. It shows a lock
 * over any car whose price is more than the saved earnings, and on play it either loads the level
 * or shows how many coins are missing. The indices car and feature always move together, so one
 * index picks the car model, its feature panel and its price in carPrices. The chosen index is
 * left in the static carSelected, which the level handlers read after the scene change to enable
 * the matching car. Earnings and the race timer are kept in PlayerPrefs and shared with the
 * finish-line code.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Car_SelectionHandler : MonoBehaviour
{
    /// <summary>
    /// Index of the car on show. The next and back buttons keep it in 0..5, so cars, car_Features
    /// and carPrices need at least six entries.
    /// </summary>
    int car;
    int feature;
    int carlock;
    public Text Earnings;
    public int[] carPrices;
    public GameObject[] cars;
    public GameObject _CarSelectionPanel;
    /// <summary>
    /// Static so it survives the scene load; the level handlers index their own cars arrays with
    /// it.
    /// </summary>
    public static int carSelected;
    public GameObject[] car_Features;
    public GameObject carLock;
    public GameObject Insufficient_coins;
    public Button[] buttons;
    public static int screen;
    int result;
    public Text YourEarnings;
    public Text RequiredFunds;
    // Use this for initialization
    public void Start () {
        // The stored race timer is cleared here, so the finish line later reads time counted from
        // a fresh start.
        PlayerPrefs.SetInt("Seconds", 0);
        PlayerPrefs.SetInt("Minutes", 0);
        Earnings.text = PlayerPrefs.GetInt("Earnings").ToString();
        car = 0;
        feature = 0;
        carlock = 0;
    }
    public void carSelection_Overrated()
    {
        // Hides the current car, its features and the lock before the index changes; otherwise two
        // models would stay visible.
        cars[car].SetActive(false);
        car_Features[car].SetActive(false);
        carLock.SetActive(false);

       
        // Wraps 5 back to 0. Starting from index 3, presses show 4, then 5, then 0.
        if (car == 5 && feature == 5)
        {
            car = 0;
            feature = 0;
            carLock.SetActive(false);
        }
        else
        {
            car++;
            feature++;
        }

        // Locks the newly shown car when saved earnings fall short: with 300 earned and a price of
        // 500, the lock appears.
        if (PlayerPrefs.GetInt("Earnings") >= carPrices[car])
        {
            carLock.SetActive(false);
        }
        else
        {
            carLock.SetActive(true);
        }

        cars[car].SetActive(true);
        car_Features[feature].SetActive(true);
    }
    public void carSelection_BackButton()
    {

        cars[car].SetActive(false);
        car_Features[car].SetActive(false);
        carLock.SetActive(false);

        car--;
        feature--;
        // Stepping back from 0 gives -1 for both indices, which wraps to 5.
        if(car<0 && feature <0)
        {
            car = 5;
            feature = 5;
        }

        if(PlayerPrefs.GetInt("Earnings") >= carPrices[car])
        {
            carLock.SetActive(false);
        }
        else
        {
            carLock.SetActive(true); 
        }
        
        cars[car].SetActive(true);
        car_Features[feature].SetActive(true);
    }
    public void carSelection_PlayButton()
    {
        Debug.Log("play");
        // Car 0 loads without a price check, while indices 1 to 6 first compare earnings with
        // their price.
        carSelected = car;

        if(carSelected == 0)
        {
            LoadingScreen.loadingVariable = 0;
            SceneManager.LoadScene("LoadingScene");
        }
        if (carSelected == 1)
        {
            if (PlayerPrefs.GetInt("Earnings") >= carPrices[1])
            {
                LoadingScreen.loadingVariable = 0;
                SceneManager.LoadScene("LoadingScene");
            }
            else
            {
                Insufficient_coins.SetActive(true);
                // Shortfall shown to the player: a price of 5000 against 3200 earned gives 1800.
                // Nothing is deducted from earnings here; the comparison only gates play.
                result = carPrices[1] - PlayerPrefs.GetInt("Earnings");
                RequiredFunds.text = result.ToString();
                YourEarnings.text = PlayerPrefs.GetInt("Earnings").ToString();
                // The lock stays hidden while the shortfall panel is open, and crossButton puts it
                // back.
                carLock.SetActive(false);
            }
        }

        if (carSelected == 2)
        {
            if (PlayerPrefs.GetInt("Earnings") >= carPrices[2])
            {
                LoadingScreen.loadingVariable = 0;
                SceneManager.LoadScene("LoadingScene");
            }
            else
            {
                Insufficient_coins.SetActive(true);
                result = carPrices[2] - PlayerPrefs.GetInt("Earnings");
                RequiredFunds.text = result.ToString();
                YourEarnings.text = PlayerPrefs.GetInt("Earnings").ToString();
                carLock.SetActive(false);
            }
        }

        if (carSelected == 3)
        {
            if (PlayerPrefs.GetInt("Earnings") >= carPrices[3])
            {
                LoadingScreen.loadingVariable = 0;
                SceneManager.LoadScene("LoadingScene");
            }
            else
            {
                Insufficient_coins.SetActive(true);
                result = carPrices[3] - PlayerPrefs.GetInt("Earnings");
                RequiredFunds.text = result.ToString();
                YourEarnings.text = PlayerPrefs.GetInt("Earnings").ToString();
                carLock.SetActive(false);
            }
        }

        if (carSelected == 4)
        {
            if (PlayerPrefs.GetInt("Earnings") >= carPrices[4])
            {
                LoadingScreen.loadingVariable = 0;
                SceneManager.LoadScene("LoadingScene");
            }
            else
            {
                Insufficient_coins.SetActive(true);
                result = carPrices[4] - PlayerPrefs.GetInt("Earnings");
                RequiredFunds.text = result.ToString();
                YourEarnings.text = PlayerPrefs.GetInt("Earnings").ToString();
                carLock.SetActive(false);
            }
        }

        if (carSelected == 5)
        {
            if (PlayerPrefs.GetInt("Earnings") >= carPrices[5])
            {
                LoadingScreen.loadingVariable = 0;
                SceneManager.LoadScene("LoadingScene");
            }
            else
            {
                Insufficient_coins.SetActive(true);
                result = carPrices[5] - PlayerPrefs.GetInt("Earnings");
                RequiredFunds.text = result.ToString();
                YourEarnings.text = PlayerPrefs.GetInt("Earnings").ToString();
                carLock.SetActive(false);
            }
        }

        if (carSelected == 6)
        {
            if (PlayerPrefs.GetInt("Earnings") >= carPrices[6])
            {
                LoadingScreen.loadingVariable = 0;
                SceneManager.LoadScene("LoadingScene");
            }
            else
            {
                Insufficient_coins.SetActive(true);
                result = carPrices[6] - PlayerPrefs.GetInt("Earnings");
                RequiredFunds.text = result.ToString();
                YourEarnings.text = PlayerPrefs.GetInt("Earnings").ToString();
                carLock.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Closes the shortfall panel and restores the lock that carSelection_PlayButton hid.
    /// </summary>
    public void crossButton()
    {
        carLock.SetActive(true);
        Insufficient_coins.SetActive(false);
    }

    /// <summary>
    /// Shows an AdMob interstitial when one is ready and requests the next one straight away;
    /// otherwise it falls back to StartApp. The scene change happens in either case.
    /// </summary>
    public void OnBack()
    {
        if (admob.Admob.Instance().isInterstitialReady())
        {
            admob.Admob.Instance().showInterstitial();
            admob.Admob.Instance().loadInterstitial();
        }
        else
        {
            StartApp.StartAppWrapper.showAd();
            StartApp.StartAppWrapper.loadAd();
            
        }
        SceneManager.LoadScene("level_Loading");
    }
}
