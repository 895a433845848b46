/*
 * Turns this object from touch drags. Each frame, the first touch on the left 80% of the screen
 * adds yaw and pitch, which are clamped and applied on top of the rotation captured in Start.
 * Sensitivity comes from the "sens" PlayerPrefs key seeded in Awake, and a decaying stun offset is
 * added to the pitch.
 */
using UnityEngine;

public class MouseLooking : MonoBehaviour
{



    public float sensitivityX = 1f;
    public float sensitivityY = 1f;
    public float minimumX = -360f;
    public float maximumX = 360f;
    public float minimumY = -60f;
    public float maximumY = 60f;
    public float delayMouse = 1f;
    float rotationX;
    float rotationY;
    float rotationXtemp;
    float rotationYtemp;
    Quaternion originalRotation;
    float stunY = 0f;
    Vector2 controllerPositionTemp;
    Vector2 controllerPositionNext;
    public Texture2D tex;
    Rect bounds;

    int width;

    GamePlayController gpc;

    void Awake()
    {

        bounds = new Rect(0, 0, Screen.width / 6, Screen.height);
        // Awake runs before Start, so the default already exists when Start reads it.
        if (!PlayerPrefs.HasKey("sens"))
        {
            PlayerPrefs.SetFloat("sens", 0.4f);
        }

        Debug.Log("Mouse looking called");
    }

    // Use this for initialization
    void Start()
    {
        if (GetComponent<Rigidbody>())
            GetComponent<Rigidbody>().freezeRotation = true;

        originalRotation = transform.localRotation;

        print("Sensy" + PlayerPrefs.GetFloat("sens"));
        sensitivityX = PlayerPrefs.GetFloat("sens");
        sensitivityY = PlayerPrefs.GetFloat("sens");
        gpc = FindObjectOfType<GamePlayController>();

    }

    // Update is called once per frame
    // Before rendering each frame
    void Update()
    {
        sensitivityY = sensitivityX;


        // The stun offset loses a twentieth of its size each frame: 10 becomes 9.5, then 9.025.
        stunY += (0f - stunY) / 20f;



        for (int i = 0; i < Input.touchCount; i++)
        {
            // The break at the end means only the first touch in this region is used.
            if (Input.GetTouch(i).position.x < Screen.width * 0.8f)
            {
                if (Input.GetTouch(i).phase == TouchPhase.Began)
                {
                    // Screen y is flipped to a top-left origin. Resetting the reference point on
                    // Began keeps a new touch from causing a jump.
                    controllerPositionNext = new Vector2(Input.GetTouch(i).position.x, Screen.height - Input.GetTouch(i).position.y);
                    controllerPositionTemp = controllerPositionNext;
                }
                else
                {
                    controllerPositionNext = new Vector2(Input.GetTouch(i).position.x, Screen.height - Input.GetTouch(i).position.y);
                    Vector2 _deltaVec = controllerPositionNext - controllerPositionTemp;

                    rotationX = rotationXtemp + _deltaVec.x * sensitivityX * Time.deltaTime;
                    rotationY = rotationYtemp + -_deltaVec.y * sensitivityY * Time.deltaTime;
                    // The reference moves halfway toward the finger each frame. If the finger
                    // jumps 100 px and holds still, the deltas run 100, 50, 25 and so on, so the
                    // turn eases out instead of stopping.
                    controllerPositionTemp = Vector2.Lerp(controllerPositionTemp, controllerPositionNext, 0.5f);
                }
                break;
            }
        }

        if (rotationX >= 360)
        {
            rotationX = 0;
            rotationXtemp = 0;
        }
        if (rotationX <= -360)
        {
            rotationX = 0;
            rotationXtemp = 0;
        }
        rotationX = ClampAngle(rotationX, minimumX, maximumX);
        rotationY = ClampAngle(rotationY, minimumY, maximumY);
        Quaternion xQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);
        // Stun is added after clamping, so it can push the pitch past its limits.
        Quaternion yQuaternion = Quaternion.AngleAxis(rotationY + stunY, Vector3.left);

        transform.localRotation = originalRotation * xQuaternion * yQuaternion;
        rotationXtemp = rotationX;
        rotationYtemp = rotationY;

    }
    void Stun(float val)
    {
        stunY = val;
    }
    static float ClampAngle(float angle, float min, float max)
    {
        // A single turn is folded back before clamping; for example, 370 becomes 10.
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp(angle, min, max);
    }
}
