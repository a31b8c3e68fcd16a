// Stand-in for the RCC car-controller asset (the camera classes carry the project's names): the
// members the game's scripts use, with the car's speed read from its Rigidbody.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public float speed;
    public bool steeringWheelControl;
    public bool changingGear;
    public bool reversing;

    // km/h from the Rigidbody's velocity.
    void FixedUpdate()
    {
        speed = GetComponent<Rigidbody>().velocity.magnitude * 3.6f;
    }
}

public class RCCCamManager1 : MonoBehaviour
{
    const int CameraModes = 7;

    public static RCCCamManager1 Instance;
    public Transform target;
    public int cameraChangeCount;
    public RCCCarCamera1 carCamera;
    public bool PassangerView;

    void Awake()
    {
        Instance = this;
    }

    // Steps to the next camera mode; past the last one it wraps to the first.
    public void ChangeCamera()
    {
        cameraChangeCount++;
        if (cameraChangeCount >= CameraModes)
        {
            cameraChangeCount = 0;
        }
    }

    public void PassangerCamera(bool active)
    {
        PassangerView = active;
    }
}

public class RCCCarCamera1 : MonoBehaviour
{
    public static RCCCarCamera1 instance;
    public Transform playerCar;

    void Awake()
    {
        instance = this;
    }

    public void GameStart()
    {
        playerCar = RCCCamManager1.Instance.target;
    }

    // Follows the car from behind and above.
    void Update()
    {
        if (playerCar)
        {
            transform.position = playerCar.position + new Vector3(0, 4, -10);
        }
    }
}

public class RCCMobileButtons : MonoBehaviour
{
    public GameObject gasButton;
    public GameObject brakeButton;
    public GameObject handbrakeButton;
    public GameObject rightButton;
    public GameObject leftButton;
    public GameObject boostButton;
}

public class RCCUIController : MonoBehaviour
{
    public bool pressing;
}

public class RCCSkidmarks : MonoBehaviour
{
}

public class RCCDashboardInputs : MonoBehaviour
{
}
