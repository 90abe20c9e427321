// Stand-in for the car-physics asset (Realistic Car Controller). No physics runs here: a car keeps
// the state the game's scripts read and set, and its speed comes from how far it moved.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public enum IndicatorsOn
    {
        Off,
        Right,
        Left,
        All
    }

    public bool useDamage = true;
    public IndicatorsOn indicatorsOn;
    public float indicatorTimer;
    public bool lowBeamHeadLightsOn;
    public bool highBeamHeadLightsOn;
    public float _brakeInput;
    public float handbrakeInput;
    public bool engineRunning = true;
    public int direction = 1;
    public float speed;

    private Vector3 lastPosition;

    private void OnEnable()
    {
        lastPosition = transform.position;
    }

    private void Update()
    {
        indicatorTimer += Time.deltaTime;
        // km/h from the distance moved since the last frame.
        speed = Time.deltaTime > 0 ? (transform.position - lastPosition).magnitude / Time.deltaTime * 3.6f : 0f;
        lastPosition = transform.position;
    }

    public void KillEngine()
    {
        engineRunning = false;
    }
}

public class RCC_Settings : ScriptableObject
{
    public enum ControllerType
    {
        Keyboard,
        Mobile
    }

    private static RCC_Settings instance;

    public static RCC_Settings Instance
    {
        get
        {
            if (instance == null)
                instance = CreateInstance<RCC_Settings>();
            return instance;
        }
    }

    public ControllerType controllerType;
    public bool autoReverse = true;
    public float UIButtonSensitivity = 3f;
    public float gyroSensitivity = 2.5f;
    public bool useAccelerometerForSteering;
    public bool useSteeringWheelForSteering;
    public AudioClip indicatorClip;
}

/// <summary>Follows the car it was given, position only.</summary>
public class RCC_Camera : MonoBehaviour
{
    public Transform target;

    private void LateUpdate()
    {
        if (target)
            transform.position = target.position;
    }
}

public class RCC_AICarController : MonoBehaviour
{
}

/// <summary>Getting in hides the player and shows the car camera, given this car; getting out puts
/// the player at getOutPosition and hides the car camera.</summary>
public class RCC_EnterExitCar : MonoBehaviour
{
    public Transform getOutPosition;
    public bool isPlayerIn;

    private GameObject player;

    public void Enter(GameObject player)
    {
        this.player = player;
        player.SetActive(false);
        isPlayerIn = true;
        SetCameraActive(true);
    }

    public void Exit()
    {
        isPlayerIn = false;
        if (player)
        {
            player.transform.SetPositionAndRotation(getOutPosition.position, getOutPosition.rotation);
            player.SetActive(true);
        }
        SetCameraActive(false);
    }

    private void SetCameraActive(bool active)
    {
        RCC_Camera carCamera = FindObjectOfType<RCC_Camera>(true);
        if (carCamera)
        {
            carCamera.target = active ? transform : null;
            carCamera.gameObject.SetActive(active);
        }
    }
}

public class RCC_CreateAudioSource : MonoBehaviour
{
    /// <summary>Puts the new source under the car's child "All Audio Sources".</summary>
    public static AudioSource NewAudioSource(GameObject go, string audioName, float minDistance, float maxDistance, float volume, AudioClip audioClip, bool loop, bool playNow, bool destroyAfterFinished)
    {
        Transform container = go.transform.Find("All Audio Sources");
        if (container == null)
        {
            container = new GameObject("All Audio Sources").transform;
            container.SetParent(go.transform, false);
        }

        var audioObject = new GameObject(audioName);
        audioObject.transform.SetParent(container, false);
        AudioSource source = audioObject.AddComponent<AudioSource>();
        source.minDistance = minDistance;
        source.maxDistance = maxDistance;
        source.volume = volume;
        source.clip = audioClip;
        source.loop = loop;

        if (playNow)
            source.Play();
        if (destroyAfterFinished && audioClip)
            Destroy(audioObject, audioClip.length);
        return source;
    }
}
