/*
 * Holds a camera distance and height per vehicle, chosen from the shared HeroController.carcount,
 * and hands them to the RCCCarCamera on the main camera when enabled. Update rewrites both fields
 * every frame. OnEnable runs before that Update, so it pushes whatever the fields hold at that
 * moment: the initial 10 and 5 on a first enable, unless the Inspector changed them.
 */
using UnityEngine;
using UnityEngine.UI;

public class RCCCarCameraConfig : MonoBehaviour
{

    // camara distance
    public float distance = 10;
    // camara hight
    public float height = 5;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (HeroController.carcount == 1)

        {
			
            distance = 7f;
            height = 3f;

        }
        if (HeroController.carcount == 2)

        {
			
            distance = 7f;
            height = 3f;
        }
        if (HeroController.carcount == 3)

        {
			
            distance = 6.8f;
            height = 3f;
        }
        if (HeroController.carcount == 4)

        {
			
            distance = 7f;
            height = 3f;
        }
        if (HeroController.carcount == 5)

        {
			
            distance = 7f;
            height = 3f;
        }
        if (HeroController.carcount == 6)

        {
			
            distance = 7f;
            height = 3f;
        }
        if (HeroController.carcount == 7)

        {
			
            distance = 7f;
            height = 3f;
        }

        if (HeroController.carcount == 8)

        {
			
            distance = 7f;
            height = 3f;
        }
        if (HeroController.carcount == 9)

        {
			
            distance = 7f;
            height = 3f;
        }
        if (HeroController.carcount == 10)

        {
			
            distance = 7f;
            height = 3f;
        }
        // 11 and 14 share a branch, as do 12 and 15, all giving the common 7 back and 3 up; only 3
        // and 13 differ.
        if (HeroController.carcount == 11 || HeroController.carcount == 14)

        {
			
            distance = 7f;
            height = 3f;
        }
        if (HeroController.carcount == 12 || HeroController.carcount == 15)

        {
			
            distance = 7f;
            height = 3f;
        }
        if (HeroController.carcount == 13)

        {
			
            distance = 8f;
            height = 3.5f;
        }


    }

    void OnEnable()
    {
        // Camera.main is null when no camera is tagged MainCamera, and then nothing is copied.
        Camera cam = Camera.main;

        if (!cam)
        {
            return;
        }

        if (cam.GetComponent<RCCCarCamera>())
        {
            // RCCCarCamera's own Update sets its distance and height for carcount 1 to 15, so
            // these copied values last only while carcount is outside that range.
            cam.GetComponent<RCCCarCamera>().distance = distance;
            cam.GetComponent<RCCCarCamera>().height = height;
        }
    }


}
