/*
 * Sets up a six-car level scene. It shows an AdMob banner, enables the car chosen on the selection
 * screen, points the chase camera at it and handles the pause and win panel buttons. Pausing first
 * tries to show an ad, resuming brings the banner back, and every way out of the level removes the
 * banner before loading another scene. Camera views and steering modes act on the active car,
 * found by indexing cars with Car_SelectionHandler.carSelected, so that array must follow the same
 * order as the selection screen's cars.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class LevelHandler : MonoBehaviour
{
    public GameObject _PauseCanvas;
    public GameObject _WinningCanvas;
    public GameObject[] cars;
    public GameObject RccCamera;
    /// <summary>
    /// It is not set in Start, so it begins at 0 and the first Camera_Switching press gives the far
    /// chase view.
    /// </summary>
    int cameraCounter;
    public static int carcrash;
    public GameObject RccCanvas;

    // Use this for initialization
    void Start()
    {
        // The banner is tagged "defaultBanner", and the resume, restart, next and main menu
        // handlers refer to it by that same name.
        admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.TOP_CENTER, 0, "defaultBanner");
        admob.Admob.Instance().removeNativeBanner("panel1");
        // Each case enables one car and disables the other five; a carSelected value outside 0..5
        // matches no case and leaves the scene's own setup in place.
        switch (Car_SelectionHandler.carSelected)
        {
            case 0:
            {
                cars[0].SetActive(true);
                cars[1].SetActive(false);
                cars[2].SetActive(false);
                cars[3].SetActive(false);
                    cars[4].SetActive(false);
                    cars[5].SetActive(false);
                    RccCamera.GetComponent<RCCCarCamera>().playerCar = cars[0].transform;
                break;
            }
            case 1:
            {
                cars[0].SetActive(false);
                cars[1].SetActive(true);
                cars[2].SetActive(false);
                cars[3].SetActive(false);
                    cars[4].SetActive(false);
                    cars[5].SetActive(false);
                    RccCamera.GetComponent<RCCCarCamera>().playerCar = cars[1].transform;
                break;
            }
            case 2:
            {
                cars[0].SetActive(false);
                cars[1].SetActive(false);
                cars[2].SetActive(true);
                cars[3].SetActive(false);
                cars[4].SetActive(false);
                    cars[5].SetActive(false);
                    RccCamera.GetComponent<RCCCarCamera>().playerCar = cars[2].transform;
                break;
            }
            case 3:
            {
                cars[0].SetActive(false);
                cars[1].SetActive(false);
                cars[2].SetActive(false);
                cars[3].SetActive(true);
                cars[4].SetActive(false);
                    cars[5].SetActive(false);
                    RccCamera.GetComponent<RCCCarCamera>().playerCar = cars[3].transform;
                break;
            }
                case 4:
                {
                    cars[0].SetActive(false);
                    cars[1].SetActive(false);
                    cars[2].SetActive(false);
                    cars[3].SetActive(false);
                    cars[4].SetActive(true);
                    cars[5].SetActive(false);
                    RccCamera.GetComponent<RCCCarCamera>().playerCar = cars[4].transform;
                    break;
                }
                case 5:
                {
                    cars[0].SetActive(false);
                    cars[1].SetActive(false);
                    cars[2].SetActive(false);
                    cars[3].SetActive(false);
                    cars[4].SetActive(false);
                    cars[5].SetActive(true);
                    RccCamera.GetComponent<RCCCarCamera>().playerCar = cars[5].transform;
                    break;
                }

        }
      

    }

    //RCC Panel

    public void RCCPanel_PauseButton()
    {
        // Networks are tried in the order AdMob, Unity Ads, AppLovin, Heyzap. Only AdMob has a new
        // interstitial requested after showing, and StartApp is used with no readiness check.
        if (admob.Admob.Instance().isInterstitialReady())
        {
            admob.Admob.Instance().showInterstitial();
            admob.Admob.Instance().loadInterstitial();
        }
        else if (UnityEngine.Advertisements.Advertisement.IsReady())
        {
            UnityEngine.Advertisements.Advertisement.Show();

        }
        else if (AppLovin.IsIncentInterstitialReady())
        {
            AppLovin.ShowInterstitial();
        }
        else if (Heyzap.HZInterstitialAd.IsAvailable())
        {
            Heyzap.HZIncentivizedAd.Show();
        }
        else
        {
            StartApp.StartAppWrapper.showAd();
            StartApp.StartAppWrapper.loadAd();

        }
     
        // The pause panel opens whether or not an ad was shown.
        _PauseCanvas.SetActive(true);
    }

    //Pause Panel

    public void PausePanel_ResumeButton()
    {
        // Shows the banner again with the same settings as Start.
        admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.TOP_CENTER, 0, "defaultBanner");
        _PauseCanvas.SetActive(false);
    }
    public void PausePanel_MainMenuButton()
    {
        admob.Admob.Instance().removeBanner("defaultBanner");
        // Goes straight to build index 0, unlike the win panel's main menu button, which passes
        // through the loading scene.
        Application.LoadLevel(0);
        _PauseCanvas.SetActive(false);
    }
    public void PausePanel_RestartButton()
    {

        Restart_level();
        _PauseCanvas.SetActive(false);
    }
    public void Restart_level()
    {
        admob.Admob.Instance().removeBanner("defaultBanner");
        // Reloads the build index held in onTriger.SceneNumber.
        Application.LoadLevel(onTriger.SceneNumber);
      

    }

    //Winning Panel

    public void WinningCanvas_NextButton()
    {
        admob.Admob.Instance().removeBanner("defaultBanner");
        // Always loads build index 1, whichever level was just won.
        Application.LoadLevel(1);
    }

    public void WinningCanvas_MainMenuButton()
    {
        admob.Admob.Instance().removeBanner("defaultBanner");
        LoadingScreen.loadingVariable = 0;
        // The flag sends the loading screen on to the main menu rather than into the level.
        PlayerPrefs.SetInt("LoadingScreen", 1);
        SceneManager.LoadScene("LoadingScene");
    }

    public void Camera_Switching()
    {
        // The cycle goes 0 to 1 (distance 3), then 2 (distance 2), then 3 (distance 0.2, counter
        // reset to 0). The close view leaves rotationDamping at its previous value.
        cameraCounter++;

        if (cameraCounter == 1)
        {
            RccCamera.GetComponent<RCCCarCamera>().distance = 3f;
            RccCamera.GetComponent<RCCCarCamera>().height = 1f;
            RccCamera.GetComponent<RCCCarCamera>().heightOffset = 0f;
            RccCamera.GetComponent<RCCCarCamera>().rotationDamping = 3f;
        }

        if (cameraCounter == 2)
        {
            RccCamera.GetComponent<RCCCarCamera>().distance = 2f;
            RccCamera.GetComponent<RCCCarCamera>().height = 1f;
            RccCamera.GetComponent<RCCCarCamera>().heightOffset = 0f;
            RccCamera.GetComponent<RCCCarCamera>().rotationDamping = 3f;
        }

        if (cameraCounter == 3)
        {
            RccCamera.GetComponent<RCCCarCamera>().distance = 0.2f;
            RccCamera.GetComponent<RCCCarCamera>().height = 0.75f;
            RccCamera.GetComponent<RCCCarCamera>().heightOffset = 0.75f;
            cameraCounter = 0;
        }

    }
    public void Steering_Switching()
    {
        // Wheel steering turns the accelerometer off, hides the left and right buttons and turns
        // the wheel on.
        cars[Car_SelectionHandler.carSelected].GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
        RccCanvas.GetComponent<RCCMobileButtons>().leftButton.SetActive(false);
        RccCanvas.GetComponent<RCCMobileButtons>().rightButton.SetActive(false);
        cars[Car_SelectionHandler.carSelected].GetComponent<RCCCarControllerV2>().steeringWheelControl = true;

    }
    public void Accelerometer_Switching()
    {
        cars[Car_SelectionHandler.carSelected].GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
        RccCanvas.GetComponent<RCCMobileButtons>().leftButton.SetActive(false);
        RccCanvas.GetComponent<RCCMobileButtons>().rightButton.SetActive(false);
        cars[Car_SelectionHandler.carSelected].GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = true;
        // Only this mode repositions the brake button, using a fixed world position; the other two
        // modes leave it where it is.
        RccCanvas.GetComponent<RCCMobileButtons>().brakeButton.transform.position = new Vector3(-745, -15, 0);
    }
    public void Buttons_Switching()
    {
        // Button steering turns off both the wheel and the accelerometer and brings back the left
        // and right buttons.
        cars[Car_SelectionHandler.carSelected].GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
        cars[Car_SelectionHandler.carSelected].GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
        RccCanvas.GetComponent<RCCMobileButtons>().leftButton.SetActive(true);
        RccCanvas.GetComponent<RCCMobileButtons>().rightButton.SetActive(true);
    }
}
