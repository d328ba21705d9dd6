using UnityEngine;

/// <summary>
/// Chase camera: follows the selected vehicle from behind and above, widens FOV with speed and
/// rolls with sideways slip.
/// </summary>
public class RCCCarCamera : MonoBehaviour
{

    public Transform playerCar;
    public Transform redcar, greencar,redracercar,yellowcar,hummercar,whitecar;
    public Transform t1, t2, t3, t4, ambulance,policecar1,policecar2,policecae3,policecar4;
    public Rigidbody playerRigid;
    private Camera cam;
    // camara distance
    public float distance = 10;
    // camara hight
    public float height = 5;
    // camara ,vertival position offset
    public float heightOffset = 1;
    // camara moving smoothly
    public float heightDamping = 2;
    // camara rotation smoothly
    public float rotationDamping = 3;
    // camara change when gose zero
    private float defaultHeight;
    // camara FOV
    public float minimumFOV = 50;
    // camara FOV during speed up
    public float maximumFOV = 70;
    // camara side tilt angel
    private float tiltAngle;
    // camara max. side tilt angel
    public float maximumTilt = 15;

    void Start()
    {

        // With no car assigned in the inspector, the Rigidbody and Camera lookups are skipped;
        // Update fills both in later.
        if (!playerCar)
        {
            return;
        }

        playerRigid = playerCar.GetComponent<Rigidbody>();
        cam = GetComponent<Camera>();
    }

   
    void Update()
    {
        // Selection is re-read every frame, so distance and height from the inspector are
        // overwritten by these per-vehicle values whenever carcount is 1 to 15.
        if (HeroController.carcount == 1)

        {
			
            playerCar = redcar;
            distance = 7f;
            height = 3f;

        }
        if (HeroController.carcount == 2)

        {
			
            playerCar = greencar;
            distance = 7f;
            height = 3f;
        }
        if (HeroController.carcount == 3)

        {
			
            playerCar = hummercar;
            distance = 6.8f;
            height = 3f;
        }
        if (HeroController.carcount == 4)

        {
			
            playerCar = yellowcar;
            distance = 7f;
            height = 3f;
        }
        if (HeroController.carcount == 5)

        {
			
            playerCar = whitecar;
            distance = 7f;
            height = 3f;
        }
        if (HeroController.carcount == 6)

        {
			
            playerCar = redracercar;
            distance = 7f;
            height = 3f;
        }
        if (HeroController.carcount == 7)

        {
			
            playerCar = t1;
            distance = 7f;
            height = 3f;
        }

        if (HeroController.carcount == 8)

        {
			
            playerCar = t2;
            distance = 7f;
            height = 3f;
        }
        if (HeroController.carcount == 9)

        {
			
            playerCar = t3;
            distance = 7f;
            height = 3f;
        }
        if (HeroController.carcount == 10)

        {
			
            playerCar = t4;
            distance = 7f;
            height = 3f;
        }
        if (HeroController.carcount == 11)

        {
			
            playerCar = policecar1;
            distance = 7f;
            height = 3f;
        }
        if (HeroController.carcount == 12)

        {
			
            playerCar = policecar2;
            distance = 7f;
            height = 3f;
        }
        if (HeroController.carcount == 13)

        {
			
            playerCar = ambulance;
            distance = 8f;
            height = 3.5f;
        }
        if (HeroController.carcount == 14)

        {
			
            playerCar = policecae3;
            distance = 7f;
            height = 3f;
        }
        if (HeroController.carcount == 15)

        {
			
            playerCar = policecar4;
            distance = 7f;
            height = 3f;
        }
        // An unassigned slot for the chosen vehicle stops the frame here before any velocity is
        // read.
        if (!playerCar)
        {
            return;
        }

        // Re-fetched only when the vehicle changed, so switching cars swaps the Rigidbody used for
        // tilt, FOV and reversing.
        if (playerRigid != playerCar.GetComponent<Rigidbody>())
        {
            playerRigid = playerCar.GetComponent<Rigidbody>();
        }

        // Local sideways velocity times 2, clamped to ±35, eased toward at 2 per second; e.g. 5
        // m/s slip gives a target of 10 degrees.
        tiltAngle = Mathf.Lerp(tiltAngle, Mathf.Clamp(playerCar.InverseTransformDirection(playerRigid.velocity).x * 2f, -35f, 35f), Time.deltaTime * 2f);

        if (!cam)
        {
            cam = GetComponent<Camera>();
        }

        // Default Camera Field of View Settings.
        cam.fieldOfView = Mathf.Lerp(minimumFOV, maximumFOV, playerRigid.velocity.magnitude * 3.0f / 150.0f);
    }

    // Update is called once per frame
    void LateUpdate()
    {

        if (!playerCar || !playerRigid)
            return;

        // Local forward speed scaled by 3; below -2, i.e. reversing faster than about 0.67 m/s,
        // the camera swings to face the car's front.
        float forwardSpeed = playerRigid.transform.InverseTransformDirection(playerRigid.velocity).z * 3f;

        // Get the wanted angle on Y using the target's y angle and the wantedRotationAngle
        float wantedAngle = playerCar.eulerAngles.y;

        // Get the wanted hight of the camera using the target's y pos and the wantedHeight
        float wantedHeight = playerCar.position.y + height;

        // Get the current angle of the camera's Y
        float myAngle = transform.eulerAngles.y;
        // Height is smoothed separately from angle so bumps lag behind turns by their own damping.
        float myHeight = transform.position.y;

        if (forwardSpeed < -2f)
        {
            wantedAngle = playerCar.eulerAngles.y + 180f;
        }

        // Smoothly rotate the camera from it's current angle to the wanted angle
        myAngle = Mathf.LerpAngle(myAngle, wantedAngle, rotationDamping * Time.deltaTime);

        // Smoothly increase or decrese the camera's height to meet the wanted angle over time
        myHeight = Mathf.Lerp(myHeight, wantedHeight, heightDamping * Time.deltaTime);

        // Get the rotation of the camera by turning an Vector3 into a Quaternion
        Quaternion currentRotation = Quaternion.Euler(0, myAngle, 0);

        // set camear position
        transform.position = playerCar.position;
        // remove the distance from the camear position
        transform.position -= currentRotation * Vector3.forward * distance;
        // set the camear height
        transform.position = new Vector3(transform.position.x, myHeight + defaultHeight, transform.position.z);

        // Aims slightly above the car's pivot by heightOffset rather than at its origin.
        transform.LookAt(new Vector3(playerCar.position.x, playerCar.position.y + heightOffset, playerCar.position.z));

        // The stored tilt may reach ±35 but the applied roll is clamped to ±maximumTilt degrees.
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, Mathf.Clamp(tiltAngle, -maximumTilt, maximumTilt));
    }
}
