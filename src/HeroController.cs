/*
 * Runs the hero on foot: Update casts a one-unit ray from raycube, matches the hit collider's name
 * to a vehicle code in the static carcount and shows a button, and CarButton or HeliCopterPick
 * then reads carcount to swap that vehicle's dummy for its drivable object, switch camera and
 * controls and deactivate the player. Update also checks per-scene kill targets to start
 * LevelComplete, and turns nearby attacking enemies into damage and death. Punch and kick methods
 * enable one limb collider, and OnCollisionEnter hurts targets only during Action-tagged animation
 * states. Start resets the shared static counters, which persist across scene loads.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections;

public class HeroController : MonoBehaviour
{
    /// <summary>
    /// Deactivated as the last step of every vehicle entry in CarButton, the deferred car
    /// coroutines and offheli.
    /// </summary>
    public GameObject player;

    private Animator animator;

    /// <summary>
    /// Static flag set to true by each punch, kick and gun method; in this class only Start sets it
    /// back to false.
    /// </summary>
    public static bool aniControl = false;


    /// <summary>
    /// Refilled from the "Enemy" tag on every Update. The punch and kick methods loop over the
    /// array as Update last left it, so they depend on at least one Update having run, and they can
    /// miss enemies spawned since that frame.
    /// </summary>
    private GameObject[] enemies;

    /// <summary>
    /// The four limb objects each carry a CapsuleCollider and an AudioSource. Each attack method
    /// enables exactly one of the four colliders and disables the other three, so only the limb of
    /// the current move can register contacts.
    /// </summary>
    public GameObject rightpunch;
    public GameObject leftpunch;
    public GameObject rightkick;
    public GameObject leftkick;

    /// <summary>
    /// HUD text meshes: KilledEnemies is rewritten every Update, CashEarned only in scene index 8.
    /// </summary>
    public TextMesh KilledEnemies, CashEarned;
    /// <summary>
    /// Static, so the values survive scene loads and must be zeroed in Start. KilledEnemyCount is
    /// compared against per-scene targets in Update. TotalCash rises by 100 per "Cash" pickup and
    /// falls by 1000 when the gun is bought in scene index 8.
    /// </summary>
    public static int KilledEnemyCount, TotalCash;

    public AudioClip punchsound, hitsound, cashcollection;

    /// <summary>
    /// Shown and hidden as groups: LevelComplete hides btns, joysticks and pasuebtn; vehicle entry
    /// hides joysticks; helibtn follows the ray hit on "Police Heli"; helijoy1 and helijoy2 are
    /// shown by offheli.
    /// </summary>
    public GameObject btns, pasuebtn, joysticks, cashbar, helijoy1, helijoy2, helibtn;

    public GameObject bloodparticles, particlepositionpunch1, particlepositionpunch2, particlepositionkick1, particlepositionkick2, currentparticles, currentparticles2;

    /// <summary>
    /// Origin and forward axis of the vehicle probe ray cast in Update.
    /// </summary>
    public GameObject raycube;
    /// <summary>
    /// gunpick and gunleft are switched as a pair, with one active and the other inactive, by
    /// PickGun, LeftGun, CarButton and the car coroutines. gundestination is hidden or destroyed
    /// when the gun is collected.
    /// </summary>
    public GameObject gunpick, gunleft, gundestination;
    public GameObject gunposition, cashdestination;

    /// <summary>
    /// gunwalk is true from GunPick until GunLeft or any vehicle entry clears it. helionground is
    /// read only in offheli, where false lets mybtns child 23 appear.
    /// </summary>
    public static bool gunwalk, helionground;

    public GameObject deadgunman;

    /// <summary>
    /// Optional objects: every use except HeliCopterPick checks them for null first. The
    /// vehicle-entry branches activate one of them, chosen by CarController.destinationcount.
    /// </summary>
    public GameObject destinationpoint, destinationpoint2, destinationpoint3;

    public GameObject newhummer, newperson;

    Ray ray;

    /// <summary>
    /// Set on entry to the name of the vehicle entered, matching the collider name the probe ray
    /// checks for carcount 1 to 13.
    /// </summary>
    public string carname;

    /// <summary>
    /// Dummies the player has entered. When the probe ray misses, Update skips re-enabling the
    /// traffic script on any vehicle in this list, so an entered car does not start driving on its
    /// own again.
    /// </summary>
    public System.Collections.Generic.List<GameObject> cars = new System.Collections.Generic.List<GameObject>();

    Vector3 frontoffSets;

    /// <summary>
    /// Filled by Physics.Raycast in Update and read by every name branch that follows in the same
    /// frame.
    /// </summary>
    RaycastHit hit;

    /// <summary>
    /// Drivable vehicles. Update copies the pose of the matching traffic object onto one of them,
    /// and CarButton activates it.
    /// </summary>
    public GameObject redcar, greencar, redracercar, yellowcar, hummercar, whitecar, helicopter, ambulance, policecar1, policecar2, policecar3, policecar4;
    /// <summary>
    /// Counterparts in the scene that the probe ray hits. CarButton deactivates one of these and
    /// adds it to cars. vehicle holds whichever one the ray hit last.
    /// </summary>
    public GameObject redcardummy, greencardummy, redracercardummy, yellowcardummy, hummercardummy, whitecardummy, helicopterdummy, ambulancedummy, policecar1dummy, policecar2dummy, policecar3dummy, policecar4dummy, vehicle;
    public GameObject t1, t2, t3, t4, t1dummy, t2dummy, t3dummy, t4dummy;

    /// <summary>
    /// Turned on together at every vehicle entry. The heli path in offheli uses helijoy1 and
    /// helijoy2 instead.
    /// </summary>
    public GameObject carcamera, carcontrols;

    public GameObject secondplayerdummy, dummycarnew, dummyredcar, dummyredcarlvlcomplete;

    /// <summary>
    /// carcount codes the vehicle last hit by the probe: 1 to 15 for cars and others, 16 for
    /// "Police Heli". It is not cleared when the ray misses, so CarButton acts on the last vehicle
    /// seen. vehicletaken is 0 while on foot, is set per vehicle on entry, and is set to 50 by
    /// Update's marker-off step.
    /// </summary>
    public static int carcount, vehicletaken;

    /// <summary>
    /// Hits left on "Gun Man": each Action-state contact subtracts 1, and at 0 or below the object
    /// is swapped for deadgunman.
    /// </summary>
    public int gunmanlife;

    /// <summary>
    /// One flag per carcount branch in CarButton, each set when that vehicle is entered and cleared
    /// in Start.
    /// </summary>
    public bool isCarPick1, isCarPick2, isCarPick3, isCarPick4, isCarPick5, isCarPick6, isCarPick7, isCarPick8, isCarPick9, isCarPick10, isCarPick11, isCarPick12, isCarPick13, isCarPick14, isCarPick15, isnewhummerpick;
    /// <summary>
    /// Static and cleared in Start: istankpicked is set by carcount 8 in scene index 14,
    /// ishelicopterpicked by HeliCopterPick. ispointing is set true by Start and by each deferred
    /// car coroutine.
    /// </summary>
    public static bool istankpicked, ishelicopterpicked, ispointing;
    /// <summary>
    /// iscashpicked is recomputed each frame in scene index 8 as TotalCash &gt;= 1000 and gates the
    /// gun purchase; isgunpicked records that purchase.
    /// </summary>
    public bool iscashpicked, isgunpicked;

    /// <summary>
    /// Shown with a message when the gun cannot be bought, then hidden 1 s later by offtextmesh.
    /// </summary>
    public TextMesh notenoughcash;

    public GameObject newhelicopterdummy;


    /// <summary>
    /// Resets every static this class shares, because static fields keep their values from the
    /// previous scene; without this, kills or cash from an earlier level would count toward the new
    /// one.
    /// </summary>
    void Start()
    {
        // Starts the scripted level9 sequence only in scene index 11 while CarController.level9 is
        // set. The flag is cleared first, so a later Start in that scene does not replay the
        // sequence.
        if (Application.loadedLevel == 11 && CarController.level9 == true) {
            CarController.level9 = false;

            StartCoroutine("level9");
        }


        iscashpicked = false;
        ispointing = true;

        helionground = false;

        gunwalk = false;

        KilledEnemyCount = 0;
        TotalCash = 0;

        carcount = 0;
        vehicletaken = 0;
        CarController.destinationcount = 0;

		aniControl = false;
		// Cached here, but the other methods call GetComponent<Animator>() again each time.
		animator = GetComponent<Animator>();

        isCarPick1 = false;
        isCarPick2 = false;
        isCarPick3 = false;
        isCarPick4 = false;
        isCarPick5 = false;
        isCarPick6 = false;
        isCarPick7 = false;
        isCarPick8 = false;
        isCarPick9 = false;
        isCarPick10 = false;
        isCarPick11 = false;
        isCarPick12 = false;
        isCarPick13 = false;
        isCarPick14 = false;
        isCarPick15 = false;
        isnewhummerpick = false;
        istankpicked = false;
        ishelicopterpicked = false;
    }

    /// <summary>
    /// Each frame, in order: scene-8 cash state, one-time marker shutdown, the vehicle probe ray,
    /// kill-target checks, the kill HUD, then a pass over every enemy for damage and death.
    /// LevelComplete disables this component, so the steps after a reached target run at most once
    /// more in that frame.
    /// </summary>
    void Update()
    {
        print("Level 9 is " + CarController.level9);
        print("Vehicle taken is " + vehicletaken);

        // In scene index 8 iscashpicked follows TotalCash every frame. With 900 it is false; one
        // more pickup (+100) makes 1000 and true; buying the gun (-1000) makes 0 and false on the
        // next frame.
        if (Application.loadedLevel == 8)
        {
            CashEarned.text = TotalCash.ToString();

            if(TotalCash >= 1000)
            {
                iscashpicked = true;
            }
            else
            {
                iscashpicked = false;
            }
        }

        // When no vehicle is held and ispointing is false, the map markers are turned off at once
        // and the objects themselves 0.1 s later by pointoff. vehicletaken becomes 50, a value no
        // entry path here uses, so the block cannot run again until vehicletaken is back at 0,
        // which only Start does in this class.
        if(Application.loadedLevel == 4 || Application.loadedLevel == 6 || Application.loadedLevel == 7 || Application.loadedLevel == 9 || Application.loadedLevel == 10)
        {
            if (vehicletaken == 0 && ispointing == false)
            {
                vehicletaken = 50;

                if(destinationpoint)
                {
                    destinationpoint.GetComponent<MapMarker>().isActive = false;
                }

                if (destinationpoint2)
                {
                    destinationpoint2.GetComponent<MapMarker>().isActive = false;
                }

                if (destinationpoint3)
                {
                    destinationpoint3.GetComponent<MapMarker>().isActive = false;
                }

                StartCoroutine("pointoff");
            }
        }

        print("Car Number = " + carcount);

        // The probe is one unit long along raycube's local forward axis. DrawRay only draws in the
        // editor Scene view and has no effect on play.
        Vector3 forward = raycube.transform.TransformDirection(Vector3.forward);
        Debug.DrawRay(raycube.transform.position + frontoffSets, forward, Color.red);

        // Vehicles are matched by their GameObject name, so a renamed object is no longer
        // detected. In most branches the hit object's CharterScript is disabled, which stops that
        // vehicle while it is under the ray, and its pose is copied onto the drivable counterpart,
        // which stays inactive until CarButton. Example: a hit on "Yellow Car" sets carcount 4,
        // places yellowcar at the hit pose and shows mybtns child 4.
        if (Physics.Raycast(raycube.transform.position + frontoffSets, forward, out hit, 1))
        {
            if (hit.collider.name == "Red Car")
            {
                vehicle = hit.collider.gameObject;
                carcount = 1;
                hit.transform.GetComponent<CharterScript>().enabled = false;
                redcar.transform.position = hit.transform.position;
                redcar.transform.rotation = hit.transform.rotation;
                GameObject.FindWithTag("mybtns").transform.GetChild(4).gameObject.SetActive(true);
            }

            if (hit.collider.name == "Green Car")
            {
                vehicle = hit.collider.gameObject;

                carcount = 2;
                hit.transform.GetComponent<CharterScript>().enabled = false;
                greencar.transform.position = hit.transform.position;
                greencar.transform.rotation = hit.transform.rotation;
                GameObject.FindWithTag("mybtns").transform.GetChild(4).gameObject.SetActive(true);
            }

            if (hit.collider.name == "Hummer Car")
            {
                vehicle = hit.collider.gameObject;

                carcount = 3;
                hit.transform.GetComponent<CharterScript>().enabled = false;
                hummercar.transform.position = hit.transform.position;
                hummercar.transform.rotation = hit.transform.rotation;
                GameObject.FindWithTag("mybtns").transform.GetChild(4).gameObject.SetActive(true);
            }

            if (hit.collider.name == "Yellow Car")
            {
                vehicle = hit.collider.gameObject;

                carcount = 4;
                hit.transform.GetComponent<CharterScript>().enabled = false;
                yellowcar.transform.position = hit.transform.position;
                yellowcar.transform.rotation = hit.transform.rotation;
                GameObject.FindWithTag("mybtns").transform.GetChild(4).gameObject.SetActive(true);
            }

            // The CharterScript on "White Car" is disabled only in scene indices 3, 4 and 5;
            // elsewhere the hit object is placed and selected but left running.
            if (hit.collider.name == "White Car")
            {
                if(Application.loadedLevel == 3 || Application.loadedLevel == 4 || Application.loadedLevel == 5)
                {
                    vehicle = hit.collider.gameObject;

                    carcount = 5;
                    hit.transform.GetComponent<CharterScript>().enabled = false;
                    whitecar.transform.position = hit.transform.position;
                    whitecar.transform.rotation = hit.transform.rotation;
                    GameObject.FindWithTag("mybtns").transform.GetChild(4).gameObject.SetActive(true);
                }
                else
                {
                    vehicle = hit.collider.gameObject;

                    carcount = 5;
                    whitecar.transform.position = hit.transform.position;
                    whitecar.transform.rotation = hit.transform.rotation;
                    GameObject.FindWithTag("mybtns").transform.GetChild(4).gameObject.SetActive(true);
                }
            }

            // The same split applies here for scene indices 3 and 6: only there is the traffic
            // script on "Red Racing Car" disabled.
            if(hit.collider.name == "Red Racing Car")
            {
                if (Application.loadedLevel == 3 || Application.loadedLevel == 6)
                {
                    vehicle = hit.collider.gameObject;

                    carcount = 6;
                    hit.transform.GetComponent<CharterScript>().enabled = false;
                    redracercar.transform.position = hit.transform.position;
                    redracercar.transform.rotation = hit.transform.rotation;
                    GameObject.FindWithTag("mybtns").transform.GetChild(4).gameObject.SetActive(true);
                }
                else
                {
                    vehicle = hit.collider.gameObject;

                    carcount = 6;
                    redracercar.transform.position = hit.transform.position;
                    redracercar.transform.rotation = hit.transform.rotation;
                    GameObject.FindWithTag("mybtns").transform.GetChild(4).gameObject.SetActive(true);
                }
            }

            if(hit.collider.name == "Tank 1")
            {
                vehicle = hit.collider.gameObject;

                carcount = 7;
                hit.transform.GetComponent<CharterScript>().enabled = false;
                t1.transform.position = hit.transform.position;
                t1.transform.rotation = hit.transform.rotation;
                GameObject.FindWithTag("mybtns").transform.GetChild(4).gameObject.SetActive(true);
            }

            if (hit.collider.name == "Tank 2")
            {
                vehicle = hit.collider.gameObject;

                carcount = 8;
                hit.transform.GetComponent<CharterScript>().enabled = false;
                t2.transform.position = hit.transform.position;
                t2.transform.rotation = hit.transform.rotation;
                GameObject.FindWithTag("mybtns").transform.GetChild(4).gameObject.SetActive(true);
            }

            if (hit.collider.name == "Tank 3")
            {
                vehicle = hit.collider.gameObject;

                carcount = 9;
                hit.transform.GetComponent<CharterScript>().enabled = false;
                t3.transform.position = hit.transform.position;
                t3.transform.rotation = hit.transform.rotation;
                GameObject.FindWithTag("mybtns").transform.GetChild(4).gameObject.SetActive(true);
            }

            if (hit.collider.name == "Tank 4")
            {
                vehicle = hit.collider.gameObject;

                carcount = 10;
                hit.transform.GetComponent<CharterScript>().enabled = false;
                t4.transform.position = hit.transform.position;
                t4.transform.rotation = hit.transform.rotation;
                GameObject.FindWithTag("mybtns").transform.GetChild(4).gameObject.SetActive(true);
            }

            if (hit.collider.name == "Police Car 1")
            {
                vehicle = hit.collider.gameObject;

                carcount = 11;
                hit.transform.GetComponent<CharterScript>().enabled = false;
                policecar1.transform.position = hit.transform.position;
                policecar1.transform.rotation = hit.transform.rotation;
                GameObject.FindWithTag("mybtns").transform.GetChild(4).gameObject.SetActive(true);
            }

            if (hit.collider.name == "Police Car 2")
            {
                vehicle = hit.collider.gameObject;

                carcount = 12;
                hit.transform.GetComponent<CharterScript>().enabled = false;
                policecar2.transform.position = hit.transform.position;
                policecar2.transform.rotation = hit.transform.rotation;
                GameObject.FindWithTag("mybtns").transform.GetChild(4).gameObject.SetActive(true);
            }

            if (hit.collider.name == "Ambulance")
            {
                vehicle = hit.collider.gameObject;

                carcount = 13;
                hit.transform.GetComponent<CharterScript>().enabled = false;
                ambulance.transform.position = hit.transform.position;
                ambulance.transform.rotation = hit.transform.rotation;
                GameObject.FindWithTag("mybtns").transform.GetChild(4).gameObject.SetActive(true);
            }

            // Police Car 3 and 4 do not touch CharterScript; only the pose is copied and the
            // button shown.
            if (hit.collider.name == "Police Car 3")
            {
                vehicle = hit.collider.gameObject;

                carcount = 14;
                policecar3.transform.position = hit.transform.position;
                policecar3.transform.rotation = hit.transform.rotation;
                GameObject.FindWithTag("mybtns").transform.GetChild(4).gameObject.SetActive(true);
            }

            if (hit.collider.name == "Police Car 4")
            {
                vehicle = hit.collider.gameObject;

                carcount = 15;
                policecar4.transform.position = hit.transform.position;
                policecar4.transform.rotation = hit.transform.rotation;
                GameObject.FindWithTag("mybtns").transform.GetChild(4).gameObject.SetActive(true);
            }

            // The helicopter copies position only, not rotation, does not set vehicle, and shows
            // helibtn instead of mybtns child 4; HeliCopterPick acts on code 16.
            if(hit.collider.name == "Police Heli")
            {
                helicopter.transform.position = hit.transform.position;
                carcount = 16;
                helibtn.SetActive(true);
            }
        }
        else
        {
            // On a miss both entry buttons are hidden. The last vehicle seen gets its
            // CharterScript back unless it was entered, so a traffic car the hero walked up to
            // starts moving again once the ray leaves it. This runs on every miss frame, not just
            // the first.
            helibtn.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(4).gameObject.SetActive(false);

            if(vehicle != null)
            {
                if(!cars.Contains(vehicle))
                {
                    vehicle.GetComponent<CharterScript>().enabled = true;
                }
            }
        }

        // Per-scene kill targets for scene indices 3 to 7: 6, 12, 15, 20 and 30. Example: in scene
        // 5 the 15th kill makes this true, the hero goes idle and LevelComplete starts.
        if((Application.loadedLevel == 3 && KilledEnemyCount >= 6) || (Application.loadedLevel == 4 && KilledEnemyCount >= 12) || (Application.loadedLevel == 5 && KilledEnemyCount >= 15) || (Application.loadedLevel == 6 && KilledEnemyCount >= 20) || (Application.loadedLevel == 7 && KilledEnemyCount >= 30))
        {
            GetComponent<Animator>().SetBool("isReact", false);
            GetComponent<Animator>().SetBool("isidle", true);

            // This condition stays true on every later frame; LevelComplete stops Update, so it
            // starts only once.
            StartCoroutine("LevelComplete");
        }

        if (Application.loadedLevel == 8 && KilledEnemyCount >= 25)
        {
            GetComponent<Animator>().SetBool("isReact", false);
            GetComponent<Animator>().SetBool("isidle", true);

            StartCoroutine("LevelComplete");
        }

        // In scene index 11, reaching 25 kills only swaps the dummy red car for the completion
        // one; LevelComplete is started in OnControllerColliderHit by touching "Red Car (2)".
        // Update keeps running here, so these calls repeat every frame.
        if (Application.loadedLevel == 11 && KilledEnemyCount >= 25)
        {
            dummyredcar.SetActive(false);
            dummyredcarlvlcomplete.SetActive(true);

            GetComponent<Animator>().SetBool("isReact", false);
            GetComponent<Animator>().SetBool("isidle", true);
        }

        // Kill targets for scene indices 12 to 16: 20, 25, 25, 30 and 30.
        if ((Application.loadedLevel == 12 && KilledEnemyCount >= 20) || (Application.loadedLevel == 13 && KilledEnemyCount >= 25) || (Application.loadedLevel == 14 && KilledEnemyCount >= 25) || (Application.loadedLevel == 15 && KilledEnemyCount >= 30)
            || (Application.loadedLevel == 16 && KilledEnemyCount >= 30))
        {
            GetComponent<Animator>().SetBool("isReact", false);
            GetComponent<Animator>().SetBool("isidle", true);

            StartCoroutine("LevelComplete");
        }

        // Scene index 17 at 40 kills swaps in helicopterdummy without starting LevelComplete, so
        // the helicopter path follows on from here.
        if (Application.loadedLevel == 17 && KilledEnemyCount >= 40)
        {
            newhelicopterdummy.SetActive(false);
            helicopterdummy.SetActive(true);

            GetComponent<Animator>().SetBool("isReact", false);
            GetComponent<Animator>().SetBool("isidle", true);
        }

        KilledEnemies.text = KilledEnemyCount.ToString();

        // Re-searched every frame, so spawned and destroyed enemies are picked up without a
        // registry. The punch and kick methods reuse this array.
        enemies = GameObject.FindGameObjectsWithTag("Enemy");

        foreach (GameObject enemy in enemies)
        {
            // An enemy hurts the hero only when it is within its own NavMeshAgent stoppingDistance
            // and its animator's base layer is in the state named "attack".
            if (Vector3.Distance(enemy.transform.position, transform.position) <= enemy.GetComponent<NavMeshAgent>().stoppingDistance)
            {
                if (enemy.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("attack") && enemy != null)
                {
                    print("Print React");
                    // Each attacking enemy adds to lifecount separately, so damage stacks. At 1
                    // per second one attacker raises lifecount from 0 to the death threshold of 50
                    // in 50 s, two attackers in 25 s; in scene indices 8, 14 and 15 the rate is
                    // 0.5, so one attacker takes 100 s.
                    GetComponent<Animator>().SetBool("isReact", true);

                    if (Application.loadedLevel == 8 || Application.loadedLevel == 14 || Application.loadedLevel == 15)
                    {
                        GameObject.FindWithTag("MainCamera").GetComponent<herohealth>().lifecount += 0.5f * Time.deltaTime;
                    }
                    else
                    {
                        GameObject.FindWithTag("MainCamera").GetComponent<herohealth>().lifecount += 1f * Time.deltaTime;
                    }


                    // Blood spawns 1 unit above the hero's pivot. Its lifetime is 1 ×
                    // Time.deltaTime, which is one frame's length, about 0.017 s at 60 fps, so a
                    // new effect is made and removed each frame the attack lasts.
                    GameObject blood = (GameObject)Instantiate(bloodparticles, new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z), transform.rotation);
                    Destroy(blood, 1f * Time.deltaTime);

                    // Enables the AudioSource on the enemy's child at index 1, so each enemy
                    // prefab needs at least two children.
                    enemy.transform.GetChild(1).GetComponent<AudioSource>().enabled = true;
                    GetComponent<Animator>().SetBool("isidle", false);
                    enemy.GetComponent<Animator>().SetBool("isRunning", false);
                }
            }

            // Death is checked for every enemy, whatever its distance: lifecount must be 50 or
            // more, this enemy must be in "attack", and the static herohealth.lifeEnd must be
            // true. The hero is retagged "playerdead", loses both colliders and its
            // CharacterController, and the enemy is forced back to idle.
            if (GameObject.FindWithTag("MainCamera").GetComponent<herohealth>().lifecount >= 50)
            {
                if (enemy.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("attack") && herohealth.lifeEnd)
                {
                    transform.tag = "playerdead";
                    GetComponent<Animator>().SetBool("isDead", true);
                    GetComponent<Animator>().SetBool("isReact", false);
                    GetComponent<Animator>().SetBool("isidle", false);
                    GetComponent<CapsuleCollider>().enabled = false;
                    GetComponent<CharacterController>().enabled = false;


                    enemy.GetComponent<Animator>().Play("idle");
                    enemy.GetComponent<Animator>().SetBool("isAttack1", false);
                    enemy.GetComponent<Animator>().SetBool("isRunning", false);
                    enemy.GetComponent<Animator>().SetBool("isWalking", false);
                }
            }
        }
    }

    /// <summary>
    /// Right punch: plays the "punch" state and clears isReact, so a punch breaks out of the hit
    /// reaction. The hero turns to face each enemy within stopping distance in array order, so with
    /// several in range it ends up facing the last one. Only the right-punch collider is left
    /// enabled, and the punch sound plays from that limb.
    /// </summary>
    void punchBtn()
    {
        aniControl = true;

        GetComponent<Animator>().Play("punch");
        GetComponent<Animator>().SetBool("isReact", false);

        foreach (GameObject enemy in enemies)
        {
            if (Vector3.Distance(enemy.transform.position, transform.position) <= enemy.GetComponent<NavMeshAgent>().stoppingDistance)
            {
                transform.LookAt(enemy.transform.position);

                print("My name");
            }
        }

        rightpunch.GetComponent<CapsuleCollider>().enabled = true;
        leftpunch.GetComponent<CapsuleCollider>().enabled = false;
        rightkick.GetComponent<CapsuleCollider>().enabled = false;
        leftkick.GetComponent<CapsuleCollider>().enabled = false;
        rightpunch.GetComponent<AudioSource>().PlayOneShot(punchsound);
    }

    /// <summary>
    /// Left punch: the same steps as punchBtn, with the "attack1" state and the left-punch collider
    /// and sound.
    /// </summary>
    void punchBtn2()
    {
        aniControl = true;

        GetComponent<Animator>().Play("attack1");
        GetComponent<Animator>().SetBool("isReact", false);

        foreach (GameObject enemy in enemies)
        {
            if (Vector3.Distance(enemy.transform.position, transform.position) <= enemy.GetComponent<NavMeshAgent>().stoppingDistance)
            {
                transform.LookAt(enemy.transform.position);
            }
        }

        leftpunch.GetComponent<CapsuleCollider>().enabled = true;
        rightpunch.GetComponent<CapsuleCollider>().enabled = false;
        rightkick.GetComponent<CapsuleCollider>().enabled = false;
        leftpunch.GetComponent<AudioSource>().PlayOneShot(punchsound);
        leftkick.GetComponent<CapsuleCollider>().enabled = false;
    }

    /// <summary>
    /// Right kick: the "attack2" state; only the right-kick collider is enabled, and the sound
    /// plays from that limb.
    /// </summary>
    void kickBtn()
    {
        aniControl = true;

        GetComponent<Animator>().Play("attack2");
        GetComponent<Animator>().SetBool("isReact", false);

        foreach (GameObject enemy in enemies)
        {
            if (Vector3.Distance(enemy.transform.position, transform.position) <= enemy.GetComponent<NavMeshAgent>().stoppingDistance)
            {
                transform.LookAt(enemy.transform.position);
            }
        }



        leftpunch.GetComponent<CapsuleCollider>().enabled = false;
        rightpunch.GetComponent<CapsuleCollider>().enabled = false;
        rightkick.GetComponent<CapsuleCollider>().enabled = true;
        rightkick.GetComponent<AudioSource>().PlayOneShot(punchsound);
        leftkick.GetComponent<CapsuleCollider>().enabled = false;
    }

    /// <summary>
    /// Left kick: the "attack4" state, with only the left-kick collider enabled.
    /// </summary>
    void kickBtn2()
    {
        aniControl = true;

        GetComponent<Animator>().Play("attack4");
        GetComponent<Animator>().SetBool("isReact", false);

        foreach (GameObject enemy in enemies)
        {
            if (Vector3.Distance(enemy.transform.position, transform.position) <= enemy.GetComponent<NavMeshAgent>().stoppingDistance)
            {
                transform.LookAt(enemy.transform.position);
            }
        }

        leftpunch.GetComponent<CapsuleCollider>().enabled = false;
        rightpunch.GetComponent<CapsuleCollider>().enabled = false;
        rightkick.GetComponent<CapsuleCollider>().enabled = false;
        leftkick.GetComponent<CapsuleCollider>().enabled = true;
        leftkick.GetComponent<AudioSource>().PlayOneShot(punchsound);
    }

    /// <summary>
    /// Starts the draw animation and the PickGun timeline. gunwalk becomes true at once, before the
    /// gun model appears.
    /// </summary>
    void GunPick()
    {
        aniControl = true;
        gunwalk = true;
        GetComponent<Animator>().Play("Gun Pick");
        StartCoroutine("PickGun");
    }

    /// <summary>
    /// Reverses GunPick: gunwalk clears at once, and LeftGun restores the on-foot buttons after
    /// about 1 s.
    /// </summary>
    void GunLeft()
    {
        gunwalk = false;
        aniControl = true;
        GetComponent<Animator>().Play("Gun Left");
        StartCoroutine("LeftGun");
    }

    /// <summary>
    /// Only raises the static fireController.isBulletFired flag; firing itself happens in
    /// fireController.
    /// </summary>
    void B_Fire()
    {
        fireController.isBulletFired = true;
    }

    /// <summary>
    /// Dispatches on the carcount Update left from the probe. Each branch records vehicletaken, the
    /// isCarPick flag, carname and the dummy in cars, then either swaps dummy for drivable vehicle
    /// at once, or, in the mission scenes, first turns off the dummy's map marker, shows the
    /// destination picked by CarController.destinationcount and defers the swap 0.1 s to a
    /// coroutine. Calling it again for the same vehicle adds the dummy to cars a second time.
    /// </summary>
    void CarButton()
    {
        #region CarSelection
        // Red Car has a single path in all scenes and shows mybtns child 5.
        if (carcount == 1)
        {
            vehicletaken = 1;
            isCarPick1 = true;
            carname = "Red Car";
            cars.Add(redcardummy);

            redcardummy.SetActive(false);
            redcar.SetActive(true);

            GameObject.FindWithTag("mybtns").transform.GetChild(5).gameObject.SetActive(true);

            // Gun state on entry depends on the scene: indices 5, 6, 7, 9, 10 and 14 hide both gun
            // models, 3 and 4 show gunleft, and 8 shows gunleft only once the gun was bought.
            // Other scenes leave the gun objects as they were.
            if (Application.loadedLevel == 5 || Application.loadedLevel == 6 || Application.loadedLevel == 7 || Application.loadedLevel == 9 || Application.loadedLevel == 10 || Application.loadedLevel == 14)
            {
                gunwalk = false;
                gunleft.SetActive(false);
                gunpick.SetActive(false);
            }

            if (Application.loadedLevel == 3 || Application.loadedLevel == 4)
            {
                gunwalk = false;
                gunleft.SetActive(true);
                gunpick.SetActive(false);
            }

            if(Application.loadedLevel == 8 && isgunpicked == true)
            {
                gunwalk = false;
                gunleft.SetActive(true);
                gunpick.SetActive(false);
            }

            carcamera.SetActive(true);
            carcontrols.SetActive(true);
            joysticks.SetActive(false);

            // mybtns children 0 to 4 and 16 to 18 are hidden on every entry; LeftGun and PickGun
            // are the places that show them again in this class.
            GameObject.FindWithTag("mybtns").transform.GetChild(0).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(1).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(2).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(3).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(4).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(16).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(17).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(18).gameObject.SetActive(false);

            // Deactivated last, after every UI change, so the whole entry completes in one call.
            player.SetActive(false);
        }

        // In scene index 10 Green Car takes the deferred path: destinationcount 0, 1 or 2
        // activates destinationpoint, destinationpoint2 or destinationpoint3. Example: with
        // destinationcount 1 only destinationpoint2 is shown. CarFalselvl8 completes the swap and
        // sets ispointing.
        if (carcount == 2)
        {
            if (Application.loadedLevel == 10)
            {
                greencardummy.GetComponent<MapMarker>().isActive = false;
                vehicletaken = 2;
                isCarPick2 = true;
                carname = "Green Car";
                cars.Add(greencardummy);
                GameObject.FindWithTag("mybtns").transform.GetChild(6).gameObject.SetActive(true);

                if(CarController.destinationcount == 0 && destinationpoint)
                {
                    destinationpoint.SetActive(true);
                }

                if (CarController.destinationcount == 1 && destinationpoint2)
                {
                    destinationpoint2.SetActive(true);
                }

                if (CarController.destinationcount == 2 && destinationpoint3)
                {
                    destinationpoint3.SetActive(true);
                }

                StartCoroutine("CarFalselvl8");

            }
            else
            {
                vehicletaken = 2;
                isCarPick2 = true;

                cars.Add(greencardummy);

                greencardummy.SetActive(false);
                carname = "Green Car";
                greencar.SetActive(true);
                GameObject.FindWithTag("mybtns").transform.GetChild(6).gameObject.SetActive(true);

                if (Application.loadedLevel == 5 || Application.loadedLevel == 6 || Application.loadedLevel == 7 || Application.loadedLevel == 9 || Application.loadedLevel == 10 || Application.loadedLevel == 14)
                {
                    gunwalk = false;
                    gunleft.SetActive(false);
                    gunpick.SetActive(false);
                }

                if (Application.loadedLevel == 3 || Application.loadedLevel == 4)
                {
                    gunwalk = false;
                    gunleft.SetActive(true);
                    gunpick.SetActive(false);
                }

                if (Application.loadedLevel == 8 && isgunpicked == true)
                {
                    gunwalk = false;
                    gunleft.SetActive(true);
                    gunpick.SetActive(false);
                }

                carcamera.SetActive(true);
                carcontrols.SetActive(true);
                joysticks.SetActive(false);

                GameObject.FindWithTag("mybtns").transform.GetChild(0).gameObject.SetActive(false);
                GameObject.FindWithTag("mybtns").transform.GetChild(1).gameObject.SetActive(false);
                GameObject.FindWithTag("mybtns").transform.GetChild(2).gameObject.SetActive(false);
                GameObject.FindWithTag("mybtns").transform.GetChild(3).gameObject.SetActive(false);
                GameObject.FindWithTag("mybtns").transform.GetChild(4).gameObject.SetActive(false);
                GameObject.FindWithTag("mybtns").transform.GetChild(16).gameObject.SetActive(false);
                GameObject.FindWithTag("mybtns").transform.GetChild(17).gameObject.SetActive(false);
                GameObject.FindWithTag("mybtns").transform.GetChild(18).gameObject.SetActive(false);

                player.SetActive(false);
            }

        }

        // In scene index 10 entering the Hummer first destroys both green car objects, then
        // follows the same destination choice; CarFalselvl8Hummer also activates newperson.
        if (carcount == 3)
        {
            if(Application.loadedLevel == 10)
            {
                hummercardummy.GetComponent<MapMarker>().isActive = false;

                Destroy(greencar);
                Destroy(greencardummy);

                vehicletaken = 3;
                isCarPick3 = true;
                carname = "Hummer Car";
                cars.Add(hummercardummy);
                GameObject.FindWithTag("mybtns").transform.GetChild(7).gameObject.SetActive(true);

                if (CarController.destinationcount == 0 && destinationpoint)
                {
                    destinationpoint.SetActive(true);
                }

                if (CarController.destinationcount == 1 && destinationpoint2)
                {
                    destinationpoint2.SetActive(true);
                }

                if (CarController.destinationcount == 2 && destinationpoint3)
                {
                    destinationpoint3.SetActive(true);
                }

                StartCoroutine("CarFalselvl8Hummer");
            }
            else
            {
                vehicletaken = 3;
                isCarPick3 = true;
                carname = "Hummer Car";
                cars.Add(hummercardummy);

                hummercardummy.SetActive(false);
                hummercar.SetActive(true);
                GameObject.FindWithTag("mybtns").transform.GetChild(7).gameObject.SetActive(true);

                if (Application.loadedLevel == 5 || Application.loadedLevel == 6 || Application.loadedLevel == 7 || Application.loadedLevel == 9 || Application.loadedLevel == 10 || Application.loadedLevel == 14)
                {
                    gunwalk = false;
                    gunleft.SetActive(false);
                    gunpick.SetActive(false);
                }

                if (Application.loadedLevel == 3 || Application.loadedLevel == 4)
                {
                    gunwalk = false;
                    gunleft.SetActive(true);
                    gunpick.SetActive(false);
                }

                if (Application.loadedLevel == 8 && isgunpicked == true)
                {
                    gunwalk = false;
                    gunleft.SetActive(true);
                    gunpick.SetActive(false);
                }

                carcamera.SetActive(true);
                carcontrols.SetActive(true);
                joysticks.SetActive(false);

                GameObject.FindWithTag("mybtns").transform.GetChild(0).gameObject.SetActive(false);
                GameObject.FindWithTag("mybtns").transform.GetChild(1).gameObject.SetActive(false);
                GameObject.FindWithTag("mybtns").transform.GetChild(2).gameObject.SetActive(false);
                GameObject.FindWithTag("mybtns").transform.GetChild(3).gameObject.SetActive(false);
                GameObject.FindWithTag("mybtns").transform.GetChild(4).gameObject.SetActive(false);
                GameObject.FindWithTag("mybtns").transform.GetChild(16).gameObject.SetActive(false);
                GameObject.FindWithTag("mybtns").transform.GetChild(17).gameObject.SetActive(false);
                GameObject.FindWithTag("mybtns").transform.GetChild(18).gameObject.SetActive(false);

                player.SetActive(false);
            }

        }

        if (carcount == 4)
        {
            vehicletaken = 4;
            isCarPick4 = true;
            carname = "Yellow Car";
            cars.Add(yellowcardummy);

            yellowcardummy.SetActive(false);
            yellowcar.SetActive(true);
            GameObject.FindWithTag("mybtns").transform.GetChild(8).gameObject.SetActive(true);

            if (Application.loadedLevel == 5 || Application.loadedLevel == 6 || Application.loadedLevel == 7 || Application.loadedLevel == 9 || Application.loadedLevel == 10 || Application.loadedLevel == 14)
            {
                gunwalk = false;
                gunleft.SetActive(false);
                gunpick.SetActive(false);
            }

            if (Application.loadedLevel == 3 || Application.loadedLevel == 4)
            {
                gunwalk = false;
                gunleft.SetActive(true);
                gunpick.SetActive(false);
            }

            if (Application.loadedLevel == 8 && isgunpicked == true)
            {
                gunwalk = false;
                gunleft.SetActive(true);
                gunpick.SetActive(false);
            }

            carcamera.SetActive(true);
            carcontrols.SetActive(true);
            joysticks.SetActive(false);

            GameObject.FindWithTag("mybtns").transform.GetChild(0).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(1).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(2).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(3).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(4).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(16).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(17).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(18).gameObject.SetActive(false);

            player.SetActive(false);
        }

        // White Car takes the deferred path in scene indices 6 and 9, finished by CarFalse1.
        if (carcount == 5)
        {
            if(Application.loadedLevel == 6 || Application.loadedLevel == 9)
            {
                whitecardummy.GetComponent<MapMarker>().isActive = false;
                vehicletaken = 5;
                isCarPick5 = true;
                carname = "White Car";
                cars.Add(whitecardummy);
                GameObject.FindWithTag("mybtns").transform.GetChild(9).gameObject.SetActive(true);

                if (CarController.destinationcount == 0 && destinationpoint)
                {
                    destinationpoint.SetActive(true);
                }

                if(CarController.destinationcount == 1 && destinationpoint2)
                {
                    destinationpoint2.SetActive(true);
                }

                if (CarController.destinationcount == 2 && destinationpoint3)
                {
                    destinationpoint3.SetActive(true);
                }

                StartCoroutine("CarFalse1");
            }
            else
            {
                vehicletaken = 5;
                isCarPick5 = true;
                carname = "White Car";
                cars.Add(whitecardummy);

                whitecardummy.SetActive(false);
                whitecar.SetActive(true);
                GameObject.FindWithTag("mybtns").transform.GetChild(9).gameObject.SetActive(true);

                if (Application.loadedLevel == 5 || Application.loadedLevel == 6 || Application.loadedLevel == 7 || Application.loadedLevel == 9 || Application.loadedLevel == 10 || Application.loadedLevel == 14)
                {
                    gunwalk = false;
                    gunleft.SetActive(false);
                    gunpick.SetActive(false);
                }

                if (Application.loadedLevel == 3 || Application.loadedLevel == 4)
                {
                    gunwalk = false;
                    gunleft.SetActive(true);
                    gunpick.SetActive(false);
                }

                if (Application.loadedLevel == 8 && isgunpicked == true)
                {
                    gunwalk = false;
                    gunleft.SetActive(true);
                    gunpick.SetActive(false);
                }

                carcamera.SetActive(true);
                carcontrols.SetActive(true);
                joysticks.SetActive(false);

                GameObject.FindWithTag("mybtns").transform.GetChild(0).gameObject.SetActive(false);
                GameObject.FindWithTag("mybtns").transform.GetChild(1).gameObject.SetActive(false);
                GameObject.FindWithTag("mybtns").transform.GetChild(2).gameObject.SetActive(false);
                GameObject.FindWithTag("mybtns").transform.GetChild(3).gameObject.SetActive(false);
                GameObject.FindWithTag("mybtns").transform.GetChild(4).gameObject.SetActive(false);
                GameObject.FindWithTag("mybtns").transform.GetChild(16).gameObject.SetActive(false);
                GameObject.FindWithTag("mybtns").transform.GetChild(17).gameObject.SetActive(false);
                GameObject.FindWithTag("mybtns").transform.GetChild(18).gameObject.SetActive(false);

                player.SetActive(false);
            }

        }

        // Red Racing Car takes the deferred path in scene index 4. CarFalse, unlike the other
        // deferred swaps, also shows gunleft and hides gunpick.
        if (carcount == 6)
        {
            if(Application.loadedLevel == 4)
            {
                redracercardummy.GetComponent<MapMarker>().isActive = false;
                vehicletaken = 6;
                isCarPick6 = true;
                cars.Add(redracercardummy);
                carname = "Red Racing Car";
                GameObject.FindWithTag("mybtns").transform.GetChild(10).gameObject.SetActive(true);

                if (CarController.destinationcount == 0 && destinationpoint)
                {
                    destinationpoint.SetActive(true);
                }

                if (CarController.destinationcount == 1 && destinationpoint2)
                {
                    destinationpoint2.SetActive(true);
                }

                if (CarController.destinationcount == 2 && destinationpoint3)
                {
                    destinationpoint3.SetActive(true);
                }


                StartCoroutine("CarFalse");
            }
            else
            {
                vehicletaken = 6;
                isCarPick6 = true;
                cars.Add(redracercardummy);
                carname = "Red Racing Car";

                redracercardummy.SetActive(false);
                redracercar.SetActive(true);
                GameObject.FindWithTag("mybtns").transform.GetChild(10).gameObject.SetActive(true);

                if (Application.loadedLevel == 5 || Application.loadedLevel == 6 || Application.loadedLevel == 7 || Application.loadedLevel == 9 || Application.loadedLevel == 10 || Application.loadedLevel == 14)
                {
                    gunwalk = false;
                    gunleft.SetActive(false);
                    gunpick.SetActive(false);
                }

                if (Application.loadedLevel == 3 || Application.loadedLevel == 4)
                {
                    gunwalk = false;
                    gunleft.SetActive(true);
                    gunpick.SetActive(false);
                }

                if (Application.loadedLevel == 8 && isgunpicked == true)
                {
                    gunwalk = false;
                    gunleft.SetActive(true);
                    gunpick.SetActive(false);
                }

                carcamera.SetActive(true);
                carcontrols.SetActive(true);
                joysticks.SetActive(false);

                GameObject.FindWithTag("mybtns").transform.GetChild(0).gameObject.SetActive(false);
                GameObject.FindWithTag("mybtns").transform.GetChild(1).gameObject.SetActive(false);
                GameObject.FindWithTag("mybtns").transform.GetChild(2).gameObject.SetActive(false);
                GameObject.FindWithTag("mybtns").transform.GetChild(3).gameObject.SetActive(false);
                GameObject.FindWithTag("mybtns").transform.GetChild(4).gameObject.SetActive(false);
                GameObject.FindWithTag("mybtns").transform.GetChild(16).gameObject.SetActive(false);
                GameObject.FindWithTag("mybtns").transform.GetChild(17).gameObject.SetActive(false);
                GameObject.FindWithTag("mybtns").transform.GetChild(18).gameObject.SetActive(false);

                player.SetActive(false);
            }
        }

        if (carcount == 7)
        {
            vehicletaken = 7;

            cars.Add(t1dummy);

            isCarPick7 = true;
            carname = "Tank 1";
            t1dummy.SetActive(false);
            t1.SetActive(true);
            GameObject.FindWithTag("mybtns").transform.GetChild(12).gameObject.SetActive(true);

            if (Application.loadedLevel == 5 || Application.loadedLevel == 6 || Application.loadedLevel == 7 || Application.loadedLevel == 9 || Application.loadedLevel == 10 || Application.loadedLevel == 14)
            {
                gunwalk = false;
                gunleft.SetActive(false);
                gunpick.SetActive(false);
            }

            if (Application.loadedLevel == 3 || Application.loadedLevel == 4)
            {
                gunwalk = false;
                gunleft.SetActive(true);
                gunpick.SetActive(false);
            }

            if (Application.loadedLevel == 8 && isgunpicked == true)
            {
                gunwalk = false;
                gunleft.SetActive(true);
                gunpick.SetActive(false);
            }

            carcamera.SetActive(true);
            carcontrols.SetActive(true);
            joysticks.SetActive(false);

            GameObject.FindWithTag("mybtns").transform.GetChild(0).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(1).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(2).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(3).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(4).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(16).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(17).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(18).gameObject.SetActive(false);

            player.SetActive(false);
        }

        // In scene index 14 this vehicle also sets the static istankpicked and shows mybtns child
        // 26; CarFalseLvl12 completes the swap.
        if (carcount == 8)
        {
            if(Application.loadedLevel == 14)
            {
                t2dummy.GetComponent<MapMarker>().isActive = false;

                istankpicked = true;
                vehicletaken = 8;
                cars.Add(t2dummy);
                isCarPick8 = true;
                carname = "Tank 2";
                GameObject.FindWithTag("mybtns").transform.GetChild(13).gameObject.SetActive(true);
                GameObject.FindWithTag("mybtns").transform.GetChild(26).gameObject.SetActive(true);

                StartCoroutine("CarFalseLvl12");
            }
            else
            {
                vehicletaken = 8;
                cars.Add(t2dummy);
                isCarPick8 = true;
                carname = "Tank 2";
                t2dummy.SetActive(false);
                t2.SetActive(true);
                GameObject.FindWithTag("mybtns").transform.GetChild(13).gameObject.SetActive(true);

                if (Application.loadedLevel == 5 || Application.loadedLevel == 6 || Application.loadedLevel == 7 || Application.loadedLevel == 9 || Application.loadedLevel == 10 || Application.loadedLevel == 14)
                {
                    gunwalk = false;
                    gunleft.SetActive(false);
                    gunpick.SetActive(false);
                }

                if (Application.loadedLevel == 3 || Application.loadedLevel == 4)
                {
                    gunwalk = false;
                    gunleft.SetActive(true);
                    gunpick.SetActive(false);
                }

                if (Application.loadedLevel == 8 && isgunpicked == true)
                {
                    gunwalk = false;
                    gunleft.SetActive(true);
                    gunpick.SetActive(false);
                }

                carcamera.SetActive(true);
                carcontrols.SetActive(true);
                joysticks.SetActive(false);

                GameObject.FindWithTag("mybtns").transform.GetChild(0).gameObject.SetActive(false);
                GameObject.FindWithTag("mybtns").transform.GetChild(1).gameObject.SetActive(false);
                GameObject.FindWithTag("mybtns").transform.GetChild(2).gameObject.SetActive(false);
                GameObject.FindWithTag("mybtns").transform.GetChild(3).gameObject.SetActive(false);
                GameObject.FindWithTag("mybtns").transform.GetChild(4).gameObject.SetActive(false);
                GameObject.FindWithTag("mybtns").transform.GetChild(16).gameObject.SetActive(false);
                GameObject.FindWithTag("mybtns").transform.GetChild(17).gameObject.SetActive(false);
                GameObject.FindWithTag("mybtns").transform.GetChild(18).gameObject.SetActive(false);

                player.SetActive(false);
            }
        }

        if (carcount == 9)
        {
            vehicletaken = 9;

            cars.Add(t3dummy);

            isCarPick9 = true;
            carname = "Tank 3";
            t3dummy.SetActive(false);
            t3.SetActive(true);
            GameObject.FindWithTag("mybtns").transform.GetChild(14).gameObject.SetActive(true);

            if (Application.loadedLevel == 5 || Application.loadedLevel == 6 || Application.loadedLevel == 7 || Application.loadedLevel == 9 || Application.loadedLevel == 10 || Application.loadedLevel == 14)
            {
                gunwalk = false;
                gunleft.SetActive(false);
                gunpick.SetActive(false);
            }

            if (Application.loadedLevel == 3 || Application.loadedLevel == 4)
            {
                gunwalk = false;
                gunleft.SetActive(true);
                gunpick.SetActive(false);
            }

            if (Application.loadedLevel == 8 && isgunpicked == true)
            {
                gunwalk = false;
                gunleft.SetActive(true);
                gunpick.SetActive(false);
            }

            carcamera.SetActive(true);
            carcontrols.SetActive(true);
            joysticks.SetActive(false);

            GameObject.FindWithTag("mybtns").transform.GetChild(0).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(1).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(2).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(3).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(4).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(16).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(17).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(18).gameObject.SetActive(false);

            player.SetActive(false);
        }

        if (carcount == 10)
        {
            vehicletaken = 1;
            cars.Add(t4dummy);

            isCarPick10 = true;
            carname = "Tank 4";
            t4dummy.SetActive(false);
            t4.SetActive(true);
            GameObject.FindWithTag("mybtns").transform.GetChild(15).gameObject.SetActive(true);

            if (Application.loadedLevel == 5 || Application.loadedLevel == 6 || Application.loadedLevel == 7 || Application.loadedLevel == 9 || Application.loadedLevel == 10 || Application.loadedLevel == 14)
            {
                gunwalk = false;
                gunleft.SetActive(false);
                gunpick.SetActive(false);
            }

            if (Application.loadedLevel == 3 || Application.loadedLevel == 4)
            {
                gunwalk = false;
                gunleft.SetActive(true);
                gunpick.SetActive(false);
            }

            if (Application.loadedLevel == 8 && isgunpicked == true)
            {
                gunwalk = false;
                gunleft.SetActive(true);
                gunpick.SetActive(false);
            }

            carcamera.SetActive(true);
            carcontrols.SetActive(true);
            joysticks.SetActive(false);

            GameObject.FindWithTag("mybtns").transform.GetChild(0).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(1).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(2).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(3).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(4).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(16).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(17).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(18).gameObject.SetActive(false);

            player.SetActive(false);
        }

        if (carcount == 11)
        {
            vehicletaken = 11;

            cars.Add(policecar1dummy);

            isCarPick11 = true;
            carname = "Police Car 1";
            policecar1dummy.SetActive(false);
            policecar1.SetActive(true);
            GameObject.FindWithTag("mybtns").transform.GetChild(20).gameObject.SetActive(true);

            if (Application.loadedLevel == 5 || Application.loadedLevel == 6 || Application.loadedLevel == 7 || Application.loadedLevel == 9 || Application.loadedLevel == 10 || Application.loadedLevel == 14)
            {
                gunwalk = false;
                gunleft.SetActive(false);
                gunpick.SetActive(false);
            }

            if (Application.loadedLevel == 3 || Application.loadedLevel == 4)
            {
                gunwalk = false;
                gunleft.SetActive(true);
                gunpick.SetActive(false);
            }

            if (Application.loadedLevel == 8 && isgunpicked == true)
            {
                gunwalk = false;
                gunleft.SetActive(true);
                gunpick.SetActive(false);
            }

            carcamera.SetActive(true);
            carcontrols.SetActive(true);
            joysticks.SetActive(false);

            GameObject.FindWithTag("mybtns").transform.GetChild(0).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(1).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(2).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(3).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(4).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(16).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(17).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(18).gameObject.SetActive(false);

            player.SetActive(false);
        }

        if (carcount == 12)
        {
            vehicletaken = 12;

            cars.Add(policecar2dummy);

            isCarPick12 = true;
            carname = "Police Car 2";
            policecar2dummy.SetActive(false);
            policecar2.SetActive(true);
            GameObject.FindWithTag("mybtns").transform.GetChild(21).gameObject.SetActive(true);

            if (Application.loadedLevel == 5 || Application.loadedLevel == 6 || Application.loadedLevel == 7 || Application.loadedLevel == 9 || Application.loadedLevel == 10 || Application.loadedLevel == 14)
            {
                gunwalk = false;
                gunleft.SetActive(false);
                gunpick.SetActive(false);
            }

            if (Application.loadedLevel == 3 || Application.loadedLevel == 4)
            {
                gunwalk = false;
                gunleft.SetActive(true);
                gunpick.SetActive(false);
            }

            if (Application.loadedLevel == 8 && isgunpicked == true)
            {
                gunwalk = false;
                gunleft.SetActive(true);
                gunpick.SetActive(false);
            }

            carcamera.SetActive(true);
            carcontrols.SetActive(true);
            joysticks.SetActive(false);

            GameObject.FindWithTag("mybtns").transform.GetChild(0).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(1).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(2).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(3).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(4).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(16).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(17).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(18).gameObject.SetActive(false);

            player.SetActive(false);
        }

        // Ambulance takes the deferred path in scene index 7. Here destinationcount 1 maps to
        // destinationpoint3 and 2 to destinationpoint2, the reverse of the other vehicles.
        if (carcount == 13)
        {
            if(Application.loadedLevel == 7)
            {
                ambulancedummy.GetComponent<MapMarker>().isActive = false;

                vehicletaken = 13;
                cars.Add(ambulancedummy);
                isCarPick13 = true;
                carname = "Ambulance";
                GameObject.FindWithTag("mybtns").transform.GetChild(22).gameObject.SetActive(true);

                if (CarController.destinationcount == 0 && destinationpoint)
                {
                    destinationpoint.SetActive(true);
                }

                if (CarController.destinationcount == 1 && destinationpoint3)
                {
                    destinationpoint3.SetActive(true);
                }

                if (CarController.destinationcount == 2 && destinationpoint2)
                {
                    destinationpoint2.SetActive(true);
                }

                StartCoroutine("CarFalseLevel5");
            }
            else
            {
                vehicletaken = 13;

                cars.Add(ambulancedummy);

                isCarPick13 = true;
                carname = "Ambulance";

                ambulancedummy.SetActive(false);
                ambulance.SetActive(true);
                GameObject.FindWithTag("mybtns").transform.GetChild(22).gameObject.SetActive(true);

                if (Application.loadedLevel == 5 || Application.loadedLevel == 6 || Application.loadedLevel == 7 || Application.loadedLevel == 9 || Application.loadedLevel == 10 || Application.loadedLevel == 14)
                {
                    gunwalk = false;
                    gunleft.SetActive(false);
                    gunpick.SetActive(false);
                }

                if (Application.loadedLevel == 3 || Application.loadedLevel == 4)
                {
                    gunwalk = false;
                    gunleft.SetActive(true);
                    gunpick.SetActive(false);
                }

                if (Application.loadedLevel == 8 && isgunpicked == true)
                {
                    gunwalk = false;
                    gunleft.SetActive(true);
                    gunpick.SetActive(false);
                }

                carcamera.SetActive(true);
                carcontrols.SetActive(true);
                joysticks.SetActive(false);

                GameObject.FindWithTag("mybtns").transform.GetChild(0).gameObject.SetActive(false);
                GameObject.FindWithTag("mybtns").transform.GetChild(1).gameObject.SetActive(false);
                GameObject.FindWithTag("mybtns").transform.GetChild(2).gameObject.SetActive(false);
                GameObject.FindWithTag("mybtns").transform.GetChild(3).gameObject.SetActive(false);
                GameObject.FindWithTag("mybtns").transform.GetChild(4).gameObject.SetActive(false);
                GameObject.FindWithTag("mybtns").transform.GetChild(16).gameObject.SetActive(false);
                GameObject.FindWithTag("mybtns").transform.GetChild(17).gameObject.SetActive(false);
                GameObject.FindWithTag("mybtns").transform.GetChild(18).gameObject.SetActive(false);

                player.SetActive(false);
            }
        }

        if (carcount == 14)
        {

            vehicletaken = 16;

            cars.Add(policecar3dummy);

            isCarPick14 = true;
            carname = "Police Car 2";
            policecar3dummy.SetActive(false);
            policecar3.SetActive(true);
            GameObject.FindWithTag("mybtns").transform.GetChild(24).gameObject.SetActive(true);

            // The scene list here does not include 14, so in scene index 14 neither gun branch
            // runs for this vehicle.
            if (Application.loadedLevel == 5 || Application.loadedLevel == 6 || Application.loadedLevel == 7 || Application.loadedLevel == 9 || Application.loadedLevel == 10)
            {
                gunwalk = false;
                gunleft.SetActive(false);
                gunpick.SetActive(false);
            }

            if (Application.loadedLevel == 3 || Application.loadedLevel == 4)
            {
                gunwalk = false;
                gunleft.SetActive(true);
                gunpick.SetActive(false);
            }

            if (Application.loadedLevel == 8 && isgunpicked == true)
            {
                gunwalk = false;
                gunleft.SetActive(true);
                gunpick.SetActive(false);
            }

            carcamera.SetActive(true);
            carcontrols.SetActive(true);
            joysticks.SetActive(false);

            GameObject.FindWithTag("mybtns").transform.GetChild(0).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(1).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(2).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(3).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(4).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(16).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(17).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(18).gameObject.SetActive(false);

            player.SetActive(false);
        }

        if (carcount == 15)
        {
            vehicletaken = 15;

            cars.Add(policecar4dummy);

            isCarPick15 = true;
            carname = "Police Car 2";
            policecar4dummy.SetActive(false);
            policecar4.SetActive(true);
            GameObject.FindWithTag("mybtns").transform.GetChild(25).gameObject.SetActive(true);

            if (Application.loadedLevel == 5 || Application.loadedLevel == 6 || Application.loadedLevel == 7 || Application.loadedLevel == 9 || Application.loadedLevel == 10 || Application.loadedLevel == 14)
            {
                gunwalk = false;
                gunleft.SetActive(false);
                gunpick.SetActive(false);
            }

            if (Application.loadedLevel == 3 || Application.loadedLevel == 4)
            {
                gunwalk = false;
                gunleft.SetActive(true);
                gunpick.SetActive(false);
            }

            if (Application.loadedLevel == 8 && isgunpicked == true)
            {
                gunwalk = false;
                gunleft.SetActive(true);
                gunpick.SetActive(false);
            }

            carcamera.SetActive(true);
            carcontrols.SetActive(true);
            joysticks.SetActive(false);

            GameObject.FindWithTag("mybtns").transform.GetChild(0).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(1).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(2).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(3).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(4).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(16).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(17).gameObject.SetActive(false);
            GameObject.FindWithTag("mybtns").transform.GetChild(18).gameObject.SetActive(false);

            player.SetActive(false);
        }
        #endregion
    }

    /// <summary>
    /// Acts only when the probe last matched "Police Heli" (carcount 16). It sets
    /// ishelicopterpicked, shows destinationpoint, silences the dummy's map marker and leaves the
    /// swap to offheli 0.1 s later.
    /// </summary>
    void HeliCopterPick()
    {
        if (carcount == 16)
        {
            ishelicopterpicked = true;

            destinationpoint.SetActive(true);
            helicopterdummy.GetComponent<MapMarker>().isActive = false;

            StartCoroutine("offheli");
        }
    }

    /// <summary>
    /// Three separate checks, any of which can apply to one contact. Damage needs the base layer of
    /// the Animator found by GetComponentInParent to be in a state tagged "Action", so bumping into
    /// an enemy while idle or walking does nothing.
    /// </summary>
    void OnCollisionEnter(Collision hit)
    {
        if (hit.collider.tag == "Enemy")
        {
            if (GetComponentInParent<Animator>().GetCurrentAnimatorStateInfo(0).IsTag("Action"))
            {
                print("Hit with " + hit.collider.name);

                hit.collider.gameObject.GetComponent<Animator>().Play("hit");
                hit.gameObject.GetComponent<AudioSource>().PlayOneShot(hitsound);
                // Each qualifying contact removes one point from the enemy's enemylifecount; the
                // blood effect comes from that enemy's own prefab and is removed after 1 s.
                hit.gameObject.GetComponent<EnemyController>().enemylifecount--;

                GameObject blood = (GameObject)Instantiate(hit.gameObject.GetComponent<EnemyController>().bloodparticles, new Vector3(hit.transform.position.x, hit.transform.position.y + 1f, hit.transform.position.z), hit.transform.rotation);

                Destroy(blood, 1);
            }
        }

        if (hit.collider.name == "Gun Man")
        {
            if (GetComponentInParent<Animator>().GetCurrentAnimatorStateInfo(0).IsTag("Action"))
            {
                gunmanlife--;

                hit.collider.gameObject.GetComponent<Animator>().Play("hit");
                hit.gameObject.GetComponent<AudioSource>().PlayOneShot(hitsound);

                GameObject blood = (GameObject)Instantiate(bloodparticles, new Vector3(hit.collider.transform.position.x, hit.collider.transform.position.y + 1f, hit.collider.transform.position.z), hit.collider.transform.rotation);

                Destroy(blood, 0.5f);


                // Example: with gunmanlife 3 the third Action contact brings it to 0. Destroy
                // takes effect at the end of the frame, so reading the collider's transform for
                // the deadgunman spawn right after it still works.
                if (gunmanlife <= 0)
                {
                    Destroy(hit.collider.gameObject);

                    Instantiate(deadgunman, hit.collider.transform.position, hit.collider.transform.rotation);

                    gundestination.SetActive(true);
                }
            }
        }

        if (hit.collider.tag == "things")
        {
            if (GetComponentInParent<Animator>().GetCurrentAnimatorStateInfo(0).IsTag("Action"))
            {
                // Pushes a Rigidbody tagged "things" with 500 units of force along the hero's
                // forward axis, once per Action contact.
                hit.transform.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 500);
            }
        }
    }

    /// <summary>
    /// When contact with an enemy ends, the CapsuleCollider on this GameObject is disabled; nothing
    /// in this class enables it again, since the attack methods only switch the limb colliders.
    /// </summary>
    void OnCollisionExit(Collision hit)
    {
        if (hit.collider.tag == "Enemy")
        {
            print("Hit with " + hit.collider.name);
            GetComponent<CapsuleCollider>().enabled = false;
        }
    }

    /// <summary>
    /// Called while the CharacterController moves into colliders, so these checks can fire on
    /// several frames of one touch.
    /// </summary>
    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        // In scene index 3 touching "Gun" hides gundestination, shows gunleft, enables
        // EnemySpawner on the main camera and shows mybtns child 16, and repeats on every contact.
        if (Application.loadedLevel == 3 && hit.collider.name == "Gun")
        {
            gundestination.SetActive(false);
            gunleft.SetActive(true);

            GameObject.FindWithTag("MainCamera").GetComponent<EnemySpawner>().enabled = true;

            GameObject.FindWithTag("mybtns").transform.GetChild(16).gameObject.SetActive(true);
        }

        if(Application.loadedLevel == 8)
        {
            // Purchase in scene index 8 needs iscashpicked, i.e. at least 1000 cash as of the last
            // Update. Example: 1200 becomes 200, and the next Update sets iscashpicked false.
            // EnemySpawner1 on the main camera is enabled here.
            if (hit.collider.name == "Gun" && iscashpicked == true)
            {
                gunleft.SetActive(true);
                GameObject.FindWithTag("mybtns").transform.GetChild(16).gameObject.SetActive(true);

                isgunpicked = true;
                Destroy(gundestination);

                TotalCash -= 1000;

                GameObject.FindWithTag("MainCamera").GetComponent<EnemySpawner1>().enabled = true;
            }

            // The refusal shows only while the gun is not yet bought and cash is short;
            // offtextmesh hides the text after 1 s.
            if(hit.collider.name == "Gun" && iscashpicked == false && isgunpicked == false)
            {
                notenoughcash.gameObject.SetActive(true);
                notenoughcash.text = "You don't have enough cash to buy the gun.";
                StartCoroutine("offtextmesh");
            }
        }
        // Each pickup adds 100 and is destroyed, then the scene-8 HUD shows the new total on the
        // next Update.
        if (hit.collider.tag == "Cash")
        {
            hit.collider.gameObject.GetComponent<AudioSource>().PlayOneShot(cashcollection);
            Destroy(hit.collider.gameObject);
            TotalCash += 100;
        }

        // Touching "Red Car (2)" starts LevelComplete in any scene, with no kill check here; scene
        // index 11 relies on this after its kill target only swaps car dummies.
        if (hit.collider.name == "Red Car (2)")
        {
            StartCoroutine("LevelComplete");
        }
    }

    /// <summary>
    /// After 5 s re-enables the hit object's CharterScript and the tyrerotate on each of its first
    /// four children, so that object needs at least four children with that component.
    /// </summary>
    IEnumerator TrafficOn(ControllerColliderHit hit)
    {
        yield return new WaitForSeconds(5);

        hit.transform.GetComponent<CharterScript>().enabled = true;
        hit.transform.GetChild(0).GetComponent<tyrerotate>().enabled = true;
        hit.transform.GetChild(1).GetComponent<tyrerotate>().enabled = true;
        hit.transform.GetChild(2).GetComponent<tyrerotate>().enabled = true;
        hit.transform.GetChild(3).GetComponent<tyrerotate>().enabled = true;
    }

    /// <summary>
    /// Same as TrafficOn, but for vehicles whose four wheel children use tyrerotate1.
    /// </summary>
    IEnumerator TrafficOn1(ControllerColliderHit hit)
    {
        yield return new WaitForSeconds(5);

        hit.transform.GetComponent<CharterScript>().enabled = true;
        hit.transform.GetChild(0).GetComponent<tyrerotate1>().enabled = true;
        hit.transform.GetChild(1).GetComponent<tyrerotate1>().enabled = true;
        hit.transform.GetChild(2).GetComponent<tyrerotate1>().enabled = true;
        hit.transform.GetChild(3).GetComponent<tyrerotate1>().enabled = true;
    }

    /// <summary>
    /// Timeline: the HUD is hidden after 0.01 s, the success dialog shows 2 s later, and then the
    /// game is frozen with timeScale 0. Update stops at once, so the kill targets that stay
    /// reached start this only once.
    /// </summary>
    IEnumerator LevelComplete()
    {
        enabled = false;
        // The coroutine keeps running after enabled is set to false, because disabling a
        // MonoBehaviour does not stop its coroutines.
        yield return new WaitForSeconds(0.01f);

        btns.SetActive(false);
        joysticks.SetActive(false);
        pasuebtn.SetActive(false);

        yield return new WaitForSeconds(2);

        GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Success();

        // WaitForSeconds uses scaled time, so any coroutine waiting on it stays stuck until
        // timeScale is set above 0 again.
        Time.timeScale = 0;
    }

    /// <summary>
    /// Timeline after GunPick: at 0.1 s mybtns children 0 to 3 and 16 hide, at 0.55 s the held gun
    /// model replaces gunleft, and at 1.68 s the child LineRenderer and TargetDefiner switch on and
    /// children 17 and 18 appear.
    /// </summary>
    IEnumerator PickGun()
    {
        yield return new WaitForSeconds(0.1f);
        GameObject.FindWithTag("mybtns").transform.GetChild(0).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(1).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(2).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(3).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(16).gameObject.SetActive(false);
        yield return new WaitForSeconds(0.45f);
        gunpick.SetActive(true);
        gunleft.SetActive(false);
        yield return new WaitForSeconds(1.13f);
        GetComponentInChildren<LineRenderer>().enabled = true;
        GetComponentInChildren<TargetDefiner>().enabled = true;
        GameObject.FindWithTag("mybtns").transform.GetChild(17).gameObject.SetActive(true);
        GameObject.FindWithTag("mybtns").transform.GetChild(18).gameObject.SetActive(true);
    }

    /// <summary>
    /// Timeline after GunLeft: at 0.01 s the aim line and TargetDefiner switch off, and at 1.01 s
    /// the models swap back and mybtns children 0 to 3 and 16 return while 17 and 18 hide.
    /// </summary>
    IEnumerator LeftGun()
    {
        yield return new WaitForSeconds(0.01f);
        GetComponentInChildren<LineRenderer>().enabled = false;
        GetComponentInChildren<TargetDefiner>().enabled = false;
        yield return new WaitForSeconds(1f);
        gunpick.SetActive(false);
        gunleft.SetActive(true);
        GameObject.FindWithTag("mybtns").transform.GetChild(0).gameObject.SetActive(true);
        GameObject.FindWithTag("mybtns").transform.GetChild(1).gameObject.SetActive(true);
        GameObject.FindWithTag("mybtns").transform.GetChild(2).gameObject.SetActive(true);
        GameObject.FindWithTag("mybtns").transform.GetChild(3).gameObject.SetActive(true);
        GameObject.FindWithTag("mybtns").transform.GetChild(16).gameObject.SetActive(true);
        GameObject.FindWithTag("mybtns").transform.GetChild(17).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(18).gameObject.SetActive(false);
    }

    /// <summary>
    /// Finishes the scene-4 Red Racing Car entry 0.1 s after CarButton: swaps the models, shows
    /// gunleft, switches to car camera and controls, and sets ispointing back to true, which keeps
    /// Update's marker shutdown from running.
    /// </summary>
    IEnumerator CarFalse()
    {
        yield return new WaitForSeconds(0.1f);
        redracercardummy.SetActive(false);
        redracercar.SetActive(true);
        gunwalk = false;
        gunleft.SetActive(true);
        gunpick.SetActive(false);

        carcamera.SetActive(true);
        carcontrols.SetActive(true);
        joysticks.SetActive(false);

        ispointing = true;

        GameObject.FindWithTag("mybtns").transform.GetChild(0).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(1).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(2).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(3).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(4).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(16).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(17).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(18).gameObject.SetActive(false);

        player.SetActive(false);
    }

    /// <summary>
    /// Finishes the deferred White Car entry; unlike CarFalse it leaves the gun models as they are.
    /// </summary>
    IEnumerator CarFalse1()
    {
        yield return new WaitForSeconds(0.1f);
        whitecardummy.SetActive(false);
        whitecar.SetActive(true);
        gunwalk = false;

        carcamera.SetActive(true);
        carcontrols.SetActive(true);
        joysticks.SetActive(false);

        ispointing = true;

        GameObject.FindWithTag("mybtns").transform.GetChild(0).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(1).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(2).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(3).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(4).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(16).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(17).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(18).gameObject.SetActive(false);

        player.SetActive(false);
    }

    /// <summary>
    /// Runs 0.1 s after Update has turned off the map markers and deactivates each destination
    /// object that is still assigned.
    /// </summary>
    IEnumerator pointoff()
    {
        yield return new WaitForSeconds(0.1f);

        if (destinationpoint)
        {
            destinationpoint.SetActive(false);
        }

        if (destinationpoint2)
        {
            destinationpoint2.SetActive(false);
        }

        if (destinationpoint3)
        {
            destinationpoint3.SetActive(false);
        }
    }

    /// <summary>
    /// Finishes the scene-7 Ambulance entry with the same steps as CarFalse1.
    /// </summary>
    IEnumerator CarFalseLevel5()
    {
        yield return new WaitForSeconds(0.1f);
        ambulancedummy.SetActive(false);
        ambulance.SetActive(true);
        gunwalk = false;

        carcamera.SetActive(true);
        carcontrols.SetActive(true);
        joysticks.SetActive(false);

        ispointing = true;

        GameObject.FindWithTag("mybtns").transform.GetChild(0).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(1).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(2).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(3).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(4).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(16).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(17).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(18).gameObject.SetActive(false);

        player.SetActive(false);
    }

    IEnumerator offtextmesh()
    {
        yield return new WaitForSeconds(1);
        notenoughcash.gameObject.SetActive(false);
    }

    /// <summary>
    /// Finishes the scene-10 Green Car entry with the same steps as CarFalse1.
    /// </summary>
    IEnumerator CarFalselvl8()
    {
        yield return new WaitForSeconds(0.1f);
        greencardummy.SetActive(false);
        greencar.SetActive(true);
        gunwalk = false;

        carcamera.SetActive(true);
        carcontrols.SetActive(true);
        joysticks.SetActive(false);

        ispointing = true;

        GameObject.FindWithTag("mybtns").transform.GetChild(0).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(1).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(2).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(3).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(4).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(16).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(17).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(18).gameObject.SetActive(false);

        player.SetActive(false);
    }

    /// <summary>
    /// Finishes the scene-10 Hummer entry and also activates newperson before the player is
    /// deactivated.
    /// </summary>
    IEnumerator CarFalselvl8Hummer()
    {
        yield return new WaitForSeconds(0.1f);
        hummercardummy.SetActive(false);
        hummercar.SetActive(true);
        gunwalk = false;

        carcamera.SetActive(true);
        carcontrols.SetActive(true);
        joysticks.SetActive(false);

        newperson.SetActive(true);

        ispointing = true;

        GameObject.FindWithTag("mybtns").transform.GetChild(0).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(1).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(2).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(3).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(4).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(16).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(17).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(18).gameObject.SetActive(false);

        player.SetActive(false);
    }

    /// <summary>
    /// Scripted sequence for scene index 11: at 1 s secondplayerdummy starts its CharterScript and
    /// the "run" state, at 4.5 s dummycarnew starts moving and the runner disappears, and at 11.5 s
    /// dummycarnew is deactivated.
    /// </summary>
    IEnumerator level9()
    {
        yield return new WaitForSeconds(1);

        secondplayerdummy.GetComponent<CharterScript>().enabled = true;
        secondplayerdummy.GetComponent<Animator>().Play("run");

        yield return new WaitForSeconds(3.5f);

        dummycarnew.GetComponent<CharterScript>().enabled = true;
        secondplayerdummy.SetActive(false);

        yield return new WaitForSeconds(7);

        dummycarnew.SetActive(false);
    }

    /// <summary>
    /// Finishes the scene-14 vehicle 8 entry; the swap, camera, controls and buttons follow the
    /// same steps as CarFalse1.
    /// </summary>
    IEnumerator CarFalseLvl12()
    {
        yield return new WaitForSeconds(0.1f);
        t2dummy.SetActive(false);
        t2.SetActive(true);
        gunwalk = false;

        carcamera.SetActive(true);
        carcontrols.SetActive(true);
        joysticks.SetActive(false);

        ispointing = true;

        GameObject.FindWithTag("mybtns").transform.GetChild(0).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(1).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(2).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(3).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(4).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(16).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(17).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(18).gameObject.SetActive(false);

        player.SetActive(false);
    }

    /// <summary>
    /// Finishes the helicopter entry 0.1 s after HeliCopterPick. mybtns child 23 appears only while
    /// helionground is false. SendMessageUpwards calls HeliView on the object tagged "maincamera2"
    /// and its parents, and helijoy1 and helijoy2 replace the on-foot joysticks.
    /// </summary>
    IEnumerator offheli()
    {
        yield return new WaitForSeconds(0.1f);
        vehicletaken = 14;
        helicopterdummy.SetActive(false);
        helicopter.SetActive(true);
        gunwalk = false;
        gunleft.SetActive(true);
        gunpick.SetActive(false);

        helibtn.SetActive(false);

        if(helionground == false)
        {
            GameObject.FindWithTag("mybtns").transform.GetChild(23).gameObject.SetActive(true);
        }

        GameObject.FindWithTag("maincamera2").SendMessageUpwards("HeliView");
        helijoy1.SetActive(true);
        helijoy2.SetActive(true);
        joysticks.SetActive(false);

        GameObject.FindWithTag("mybtns").transform.GetChild(0).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(1).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(2).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(3).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(4).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(16).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(17).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(18).gameObject.SetActive(false);

        player.SetActive(false);
    }
}
