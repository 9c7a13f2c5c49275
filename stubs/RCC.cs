// Stand-in for the car controller package (camera, car controller and mobile buttons): MonoBehaviours
// with just the fields the level handlers set. No driving, camera or input code.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour
{
    public Transform playerCar;
    public float distance;
    public float height;
    public float heightOffset;
    public float rotationDamping;
}

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool useAccelerometerForSteer;
    public bool steeringWheelControl;
}

public class RCCMobileButtons : MonoBehaviour
{
    public GameObject leftButton;
    public GameObject rightButton;
    public GameObject brakeButton;
}
