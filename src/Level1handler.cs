/*
 * Sets up a level scene with up to four selectable cars. At start it enables the car chosen on the
 * selection screen and makes the camera follow it, then serves the pause, win and settings panel
 * buttons. It also cycles through three camera distances and switches the active car's steering
 * between a wheel, the accelerometer and on-screen left and right buttons. Scene changes go either
 * to the loading scene, with a flag set in PlayerPrefs, or straight to a build index.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Level1handler : MonoBehaviour {
    public GameObject _PauseCanvas;
    public GameObject _WinningCanvas;
    public GameObject settingCanvas;
    public GameObject[] cars;
    public GameObject RccCamera;
    int cameraCounter;
    public GameObject RccCanvas;

    // Use this for initialization
    void Start () {
        // Starting at 1 makes the first Camera_Switching press land on the second view.
        cameraCounter = 1;
        // Values 4 and 5 match no case, so the cars keep the active states set in the scene and
        // the camera target is left unchanged.
        switch (Car_SelectionHandler.carSelected)
        {
            case 0:
            {
                cars[0].SetActive(true);
                cars[1].SetActive(false);
                cars[2].SetActive(false);
                cars[3].SetActive(false);
                    RccCamera.GetComponent<RCCCarCamera>().playerCar = cars[0].transform;
                break;
            }
            case 1:
            {
                cars[0].SetActive(false);
                cars[1].SetActive(true);
                cars[2].SetActive(false);
                cars[3].SetActive(false);
                    RccCamera.GetComponent<RCCCarCamera>().playerCar = cars[1].transform;
                break;
            }
            case 2:
            {
                cars[0].SetActive(false);
                cars[1].SetActive(false);
                cars[2].SetActive(true);
                cars[3].SetActive(false);
                    RccCamera.GetComponent<RCCCarCamera>().playerCar = cars[2].transform;
                break;
            }
            case 3:
            {
                cars[0].SetActive(false);
                cars[1].SetActive(false);
                cars[2].SetActive(false);
                cars[3].SetActive(true);
                    RccCamera.GetComponent<RCCCarCamera>().playerCar = cars[3].transform;
                break;
            }

        }

	}

    //RCC Panel

    public void RCCPanel_PauseButton()
    {
        _PauseCanvas.SetActive(true);
    }

    //Pause Panel

    public void PausePanel_ResumeButton()
    {
        _PauseCanvas.SetActive(false);
    }
    public void PausePanel_MainMenuButton()
    {
        // Writes the same two values as WinningCanvas_MainMenuButton before loading the loading
        // scene.
        LoadingScreen.loadingVariable = 0;
        PlayerPrefs.SetInt("LoadingScreen", 1);
        SceneManager.LoadScene("LoadingScene");
    }
    public void PausePanel_RestartButton()
    {
        Restart_level();
        _PauseCanvas.SetActive(false);

    }
    public void Restart_level()
    {

        // Reloads whatever build index onTriger.SceneNumber holds; PausePanel_RestartButton closes
        // the pause panel after this call.
        Application.LoadLevel(onTriger.SceneNumber);


    }

    //Winning Panel

    public void WinningCanvas_NextButton()
    {
        // Loads build index 1 directly, without going through the loading scene.
        Application.LoadLevel(1);
    }

    public void WinningCanvas_MainMenuButton()
    {
        LoadingScreen.loadingVariable = 0;
        PlayerPrefs.SetInt("LoadingScreen", 1);
        SceneManager.LoadScene("LoadingScene");
    }


    //Setting Panel
    public void SettingPanel()
    {
        settingCanvas.SetActive(true);
    }

    public void CancelButton_SettingPanel()
    {
        settingCanvas.SetActive(false);
    }


    public void Camera_Switching()
    {
        // The counter runs 1, 2, 3 and resets to 0 at 3, so presses cycle through a far chase
        // (distance 3), a near chase (distance 2) and a close view at 0.2. The close view does not
        // set rotationDamping, so it keeps the 3 set by the earlier views.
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
        // The three steering modes exclude each other: each method sets both controller flags and
        // the button visibility, so switching leaves no earlier mode active.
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
        // Moves the brake button to a fixed world position for accelerometer play;
        // Buttons_Switching does not move it back.
        RccCanvas.GetComponent<RCCMobileButtons>().brakeButton.transform.position = new Vector3(-745, -15, 0);
    }
    public void Buttons_Switching()
    {
        cars[Car_SelectionHandler.carSelected].GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
        cars[Car_SelectionHandler.carSelected].GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
        RccCanvas.GetComponent<RCCMobileButtons>().leftButton.SetActive(true);
        RccCanvas.GetComponent<RCCMobileButtons>().rightButton.SetActive(true);
    }

}
