/*
 * Selects which vehicle the orbit camera follows. Each frame, after all Update calls, LateUpdate
 * reads the shared static HeroController.carcount and assigns the matching car Transform to
 * target. Values 1 to 15 each pick one assigned field. Any other value leaves target as it was,
 * and an unassigned field makes target null.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class RCCCameraOrbit : MonoBehaviour
{
    /// <summary>
    /// Overwritten whenever carcount is 1 to 15, so a value set in the Inspector holds only while
    /// carcount is outside that range.
    /// </summary>
    public Transform target;
    public Transform redcar, greencar,redracercar,yellowcar,hummercar,whitecar;
    public Transform t1, t2, t3, t4, ambulance,policecar1,policecar2,policecar3,policecar4;
    public float distance = 10.0f;
    public float xSpeed = 250.0f;
    public float ySpeed = 120.0f;
    public float yMinLimit = -20f;
    public float yMaxLimit = 80f;

    private float x;
    private float y;

    // Use this for initialization
    void Start()
    {
    }

    void LateUpdate()
    {
		
        // These are separate ifs rather than else-if, but each tests a different value, so at most
        // one assignment happens per frame.
        if (HeroController.carcount == 1)

        {
			
            target = redcar;

        }
        if (HeroController.carcount == 2)

        {
			
            target = greencar;

        }
        // The numbering does not follow field order: 3 picks hummercar and 6 picks redracercar.
        if (HeroController.carcount == 3)

        {
			
            target = hummercar;

        }
        if (HeroController.carcount == 4)

        {
			
            target = yellowcar;

        }
        if (HeroController.carcount == 5)

        {
			
            target = whitecar;

        }
        if (HeroController.carcount == 6)

        {
			
            target = redracercar;

        }
        if (HeroController.carcount == 7)

        {
			
            target = t1;

        }

        if (HeroController.carcount == 8)

        {
			
            target = t2;

        }
        if (HeroController.carcount == 9)

        {
			
            target = t3;

        }
        if (HeroController.carcount == 10)

        {
			
            target = t4;

        }
        if (HeroController.carcount == 11)

        {
			
            target = policecar1;
        }
        if (HeroController.carcount == 12)

        {
			
            target = policecar2;
        }
        if (HeroController.carcount == 13)

        {
			
            target = ambulance;

        }
        if (HeroController.carcount == 14)

        {
			
            target = policecar3;

        }
        if (HeroController.carcount == 15)

        {
			
            target = policecar4;

        }
    }
}
