/*
 * Runs the player's car during missions: crashes are counted in lifecar, shown on seven life
 * indicators, and end the level at seven hits or when a citizen is struck. Collisions with
 * destination objects, matched by name, park or hand off the car, set the static destinationcount,
 * and start timed coroutines that play a passenger scene before giving control back or showing the
 * success dialog. PersonBtn does the reverse of boarding: it leaves a dummy car where this car
 * stands, brings back the on-foot player, buttons and camera, and hides the car. Most steps branch
 * on Application.loadedLevel build indices and on static flags shared with HeroController. On
 * level 14, collisions only vibrate, nearby attacking enemies raise herohealth.lifecount, and
 * twenty kills complete the level.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CarController : MonoBehaviour {

	public GameObject player;
	/// <summary>
	/// Filled again by a tag search on every level 14 frame, so enemies destroyed since the last
	/// frame drop out; only Update uses it.
	/// </summary>
	GameObject[] enemies;
	public GameObject carcontrols;
	public GameObject joysticks;
	public GameObject  carcamera;
	public GameObject car;
	public GameObject peronbtn;
	public GameObject redcardummy;
	public GameObject pbtn;
	public GameObject racecontrols;
	public GameObject  alljoysticks;
	public GameObject allbuttons;
	public GameObject map;
	public TextMesh message;
	public TextMesh message2;
	public GameObject person1;
	public GameObject person2;
	public GameObject destinationpoint;
	public GameObject destinationpoint2;
	public GameObject parkpos;
	public GameObject oldmannewpos;
	public GameObject parkpos2;
	public GameObject destinationpoint3;
	public GameObject fireparticles;
	public GameObject blastparticles;
	public GameObject person3;

	public float trafficdist;

	/// <summary>
	/// Crash counter. Outside level 14, OnCollisionEnter adds one for each hit on an object whose
	/// tag is not excluded. Update paints that many indicators, and a value of 7 or more fails the
	/// level.
	/// </summary>
	public int lifecar;
	public Material theNewMaterial;
	public GameObject life1;
	public GameObject life2;
	public GameObject life3;
	public GameObject life4;
	public GameObject life5;
	public GameObject life6;
	public GameObject life7;
	/// <summary>
	/// Latch that makes the seven-hit failure block in Update run only once. Without it, every
	/// later frame would spawn another blast and start another levelfailed.
	/// </summary>
	public bool ourlifeend=false;

	public GameObject newdummycar;
	public GameObject newdummycar2;
	public GameObject gunuse;
	public GameObject dummygreencar;
	public static bool level9;
	public TextMesh KilledEnemies;
	/// <summary>
	/// Static, so any script can change it without a reference to this component. This class only
	/// resets it in Start and reads it on level 14.
	/// </summary>
	public static int KilledEnemyCount;
	/// <summary>
	/// Static, so the value outlives this component. HeroController.Start resets it to 0 at level
	/// start; the destination handlers write it, with 1, 2 or 3 for the stage reached.
	/// </summary>
	public static int destinationcount = 0;

	/// <summary>
	/// Statics outlive scene loads, so each level must start from zero here or counts and flags
	/// from the previous level would carry over.
	/// </summary>
	void Start () 
	{
		KilledEnemyCount = 0;
		// The tank variant of level 14 turns on the second spawner on the main camera at once.
		if (Application.loadedLevel == 14 && HeroController.istankpicked)
		{
			GameObject.FindWithTag ("MainCamera").GetComponent<EnemySpawner2> ().enabled=true;
		}
		lifecar = 0;
		level9 = false;
		trafficdist = 0;
		ourlifeend = false;
	}
	
	void Update () 
	{
		if (Application.loadedLevel == 14) 
		{
			KilledEnemies.text = KilledEnemyCount.ToString ();
			// This condition stays true on every later frame; LevelComplete stops Update, so it
			// starts only once.
			if (KilledEnemyCount >= 20)
			{
				StartCoroutine ("LevelComplete");
			}
			enemies = GameObject.FindGameObjectsWithTag ("Enemy");
			foreach (GameObject enemy in enemies)
			{
				// Every Enemy-tagged object must carry a NavMeshAgent, an Animator and at least
				// two children, or this loop throws. An enemy counts only while it is inside its
				// agent's stopping distance and playing the "attack" state.
				if (Vector3.Distance (enemy.transform.position, transform.position) <= enemy.GetComponent<UnityEngine.AI.NavMeshAgent> ().stoppingDistance) 
				{	
					if (enemy.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("attack") && enemy != null) 
					{	
						print ("Print React");
						// Scaled by deltaTime, so the rise does not depend on frame rate. Two
						// seconds of attack add 0.5 × 2 = 1.0, whether the game runs at 30 or 60
						// frames per second.
						GameObject.FindWithTag ("MainCamera").GetComponent<herohealth>().lifecount += 0.5f * Time.deltaTime;
						enemy.transform.GetChild (1).GetComponent<AudioSource> ().enabled = true;
					}
				}
			}
		}

		// While HeroController.ispointing holds on these levels, the map marker of each
		// destination that still exists is switched on. The checks are needed because each
		// destination object is destroyed once reached, and Unity's object test reads a destroyed
		// object as false.
		if(Application.loadedLevel == 4 || Application.loadedLevel == 6 || Application.loadedLevel == 7 || Application.loadedLevel == 9 || Application.loadedLevel == 10)
		{
			if (HeroController.ispointing) 
			{
				if (destinationpoint) 
				{
					destinationpoint.GetComponent<MapMarker> ().isActive = true;
				}

				if (destinationpoint2) 
				{
					destinationpoint2.GetComponent<MapMarker> ().isActive = true;
				}

				if (destinationpoint3) 
				{
					destinationpoint3.GetComponent<MapMarker> ().isActive = true;		
				}
			}
		}

		// Each threshold repaints every lower indicator as well, so the result is always the first
		// lifecar indicators in theNewMaterial. For example, lifecar 3 paints life1 to life3.
		// Nothing sets the old material back, so painted indicators stay painted for the rest of
		// the level.
		if(lifecar>=1)
		{
			life1.gameObject.GetComponent<Renderer>().material = theNewMaterial;
		}

		if(lifecar>=2)
		{
			life1.gameObject.GetComponent<Renderer>().material = theNewMaterial;
			life2.gameObject.GetComponent<Renderer>().material = theNewMaterial;
		}

		if(lifecar>=3)
		{
			life1.gameObject.GetComponent<Renderer>().material = theNewMaterial;
			life2.gameObject.GetComponent<Renderer>().material = theNewMaterial;
			life3.gameObject.GetComponent<Renderer>().material = theNewMaterial;
		}

		if(lifecar>=4)
		{
			life1.gameObject.GetComponent<Renderer>().material = theNewMaterial;
			life2.gameObject.GetComponent<Renderer>().material = theNewMaterial;
			life3.gameObject.GetComponent<Renderer>().material = theNewMaterial;
			life4.gameObject.GetComponent<Renderer>().material = theNewMaterial;
		}

		if(lifecar>=5)
		{
			life1.gameObject.GetComponent<Renderer>().material = theNewMaterial;
			life2.gameObject.GetComponent<Renderer>().material = theNewMaterial;
			life3.gameObject.GetComponent<Renderer>().material = theNewMaterial;
			life4.gameObject.GetComponent<Renderer>().material = theNewMaterial;
			life5.gameObject.GetComponent<Renderer>().material = theNewMaterial;
		}

		if(lifecar>=6)
		{
			life1.gameObject.GetComponent<Renderer>().material = theNewMaterial;
			life2.gameObject.GetComponent<Renderer>().material = theNewMaterial;
			life3.gameObject.GetComponent<Renderer>().material = theNewMaterial;
			life4.gameObject.GetComponent<Renderer>().material = theNewMaterial;
			life5.gameObject.GetComponent<Renderer>().material = theNewMaterial;
			life6.gameObject.GetComponent<Renderer>().material = theNewMaterial;
		}

		// Values above 7 act like 7. The block disables all input, replaces the citizen message
		// with message2, and starts the failure sequence.
		if(lifecar>=7 && ourlifeend==false)
		{
			ourlifeend = true;
			allbuttons.SetActive(false);
			alljoysticks.SetActive (false);
			life1.gameObject.GetComponent<Renderer>().material = theNewMaterial;
			life2.gameObject.GetComponent<Renderer>().material = theNewMaterial;
			life3.gameObject.GetComponent<Renderer>().material = theNewMaterial;
			life4.gameObject.GetComponent<Renderer>().material = theNewMaterial;
			life5.gameObject.GetComponent<Renderer>().material = theNewMaterial;
			life6.gameObject.GetComponent<Renderer>().material = theNewMaterial;
			life7.gameObject.GetComponent<Renderer>().material = theNewMaterial;

			GameObject explos = (GameObject)Instantiate(blastparticles, this.transform.position, this.transform.rotation);
			// The blast copy removes itself after two seconds, so the effect does not stay in the
			// scene.
			Destroy(explos, 2.0f);
			message.gameObject.SetActive(false);
			message2.gameObject.SetActive(true);
			message2.text="Drive Carefully !";
			StartCoroutine(levelfailed());
		}
	}
	
	/// <summary>
	/// Leaves the car on foot. The dummy car stays behind at this car's pose, the player stands at
	/// the car's first child, foot controls and the follow camera return, and the car is hidden.
	/// </summary>
	void PersonBtn()
	{
		HeroController.ispointing = false;
		HeroController.vehicletaken = 0;
		redcardummy.SetActive(true);
		redcardummy.GetComponent<CharterScript> ().enabled = false;
		// Each carcount uses its own vertical offset so the dummy sits where this car's model
		// sits. Count 3 puts it 0.4 above this car's pivot, count 4 puts it 0.7 below, and counts
		// 6, 12 and 15 use the pivot height. A count outside 1 to 15 leaves the dummy where it
		// was, though it still takes this car's rotation.
		if (HeroController.carcount == 1)
		{
			redcardummy.transform.position = new Vector3 (transform.position.x,transform.position.y+0.1f,transform.position.z);
		}
		if (HeroController.carcount == 2)
		{
			// On the level tied to this car model, the dummy's marker turns on while
			// destinationcount is 0, 1 or 2. At 3 the marker is left as it is.
			if (Application.loadedLevel == 10) 
			{
				if (destinationcount == 0) 
				{
					redcardummy.GetComponent<MapMarker> ().isActive = true;
				}
				if (destinationcount == 1) 
				{
					redcardummy.GetComponent<MapMarker> ().isActive = true;
				}
				if (destinationcount == 2) 
				{
					redcardummy.GetComponent<MapMarker> ().isActive = true;
				}
			}
			redcardummy.transform.position = new Vector3 (transform.position.x,transform.position.y+0.1f,transform.position.z);
		}
		if (HeroController.carcount == 3)
		{
			if (Application.loadedLevel == 10) 
			{
				if (destinationcount == 0) 
				{
					redcardummy.GetComponent<MapMarker> ().isActive = true;
				}
				if (destinationcount == 1) 
				{
					redcardummy.GetComponent<MapMarker> ().isActive = true;
				}
				if (destinationcount == 2) 
				{
					redcardummy.GetComponent<MapMarker> ().isActive = true;
				}
			}
			redcardummy.transform.position = new Vector3 (transform.position.x,transform.position.y+0.4f,transform.position.z);
		}
		if (HeroController.carcount == 4)
		{
			redcardummy.transform.position = new Vector3 (transform.position.x,transform.position.y-0.7f,transform.position.z);
		}
		if (HeroController.carcount == 5)
		{
			if (Application.loadedLevel == 6||Application.loadedLevel ==9) 
			{
				if (destinationcount == 0) 
				{
					redcardummy.GetComponent<MapMarker> ().isActive = true;
				}
				if (destinationcount == 1) 
				{
					redcardummy.GetComponent<MapMarker> ().isActive = true;
				}
				if (destinationcount == 2) 
				{
					redcardummy.GetComponent<MapMarker> ().isActive = true;
				}
			}
			redcardummy.transform.position = new Vector3 (transform.position.x,transform.position.y-0.1f,transform.position.z);
		}
		if (HeroController.carcount == 6)
		{
			if (Application.loadedLevel == 4) 
			{
				if (destinationcount == 0) 
				{
					redcardummy.GetComponent<MapMarker> ().isActive = true;
				}
				if (destinationcount == 1) 
				{
					redcardummy.GetComponent<MapMarker> ().isActive = true;
				}
				if (destinationcount == 2) 
				{
					redcardummy.GetComponent<MapMarker> ().isActive = true;
				}
			}
			redcardummy.transform.position = new Vector3 (transform.position.x,transform.position.y,transform.position.z);
		}
		if (HeroController.carcount == 7)
		{
			redcardummy.transform.position = new Vector3 (transform.position.x,transform.position.y-0.83f,transform.position.z);
		}
		if (HeroController.carcount == 8)
		{
			redcardummy.transform.position = new Vector3 (transform.position.x,transform.position.y-0.8f,transform.position.z);
		}
		if (HeroController.carcount == 9)
		{
			redcardummy.transform.position = new Vector3 (transform.position.x,transform.position.y-0.83f,transform.position.z);
		}
		if (HeroController.carcount == 10)
		{
			redcardummy.transform.position = new Vector3 (transform.position.x,transform.position.y-0.8f,transform.position.z);
		}
		if (HeroController.carcount == 11)
		{
			redcardummy.transform.position = new Vector3 (transform.position.x,transform.position.y-0.67f,transform.position.z);
		}
		if (HeroController.carcount == 12)
		{
			redcardummy.transform.position = new Vector3 (transform.position.x,transform.position.y,transform.position.z);
		}
		if (HeroController.carcount == 13)
		{
			if (Application.loadedLevel== 7) 
			{
				if (destinationcount == 0) 
				{
					redcardummy.GetComponent<MapMarker> ().isActive = true;
				}
				if (destinationcount == 1) 
				{
					redcardummy.GetComponent<MapMarker> ().isActive = true;
				}
				if (destinationcount == 2) 
				{
					redcardummy.GetComponent<MapMarker> ().isActive = true;
				}
			}
			redcardummy.transform.position = new Vector3 (transform.position.x,transform.position.y-0.7f,transform.position.z);
		}
		if (HeroController.carcount == 14)
		{
			redcardummy.transform.position = new Vector3 (transform.position.x,transform.position.y-0.7f,transform.position.z);
		}
		if (HeroController.carcount == 15)
		{
			redcardummy.transform.position = new Vector3 (transform.position.x,transform.position.y,transform.position.z);
		}
		redcardummy.transform.rotation = transform.rotation;
		player.SetActive (true);
		player.GetComponent<Animator>().Play ("idle");
		player.GetComponent<Animator>().SetBool ("isReact", false);
		// GetChild(0) must be the car's exit point, or the player appears at whatever the first
		// child is.
		player.transform.position = transform.GetChild (0).transform.position;
		// Children 0 to 3 of the "mybtns" object are the on-foot buttons. These indices must match
		// the scene hierarchy.
		GameObject.FindWithTag ("mybtns").transform.GetChild (0).gameObject.SetActive (true);
		GameObject.FindWithTag ("mybtns").transform.GetChild (1).gameObject.SetActive (true);
		GameObject.FindWithTag ("mybtns").transform.GetChild (2).gameObject.SetActive (true);
		GameObject.FindWithTag ("mybtns").transform.GetChild (3).gameObject.SetActive (true);
		// Child 16 is hidden on these levels and shown on levels 3 and 4. On level 8 it is shown
		// only once the hero has a gun.
		if (Application.loadedLevel == 5 || Application.loadedLevel == 6 || Application.loadedLevel == 7 || Application.loadedLevel == 9 || Application.loadedLevel == 10||Application.loadedLevel==14) 
		{
			GameObject.FindWithTag ("mybtns").transform.GetChild (16).gameObject.SetActive (false);
		}
		if (Application.loadedLevel == 3 || Application.loadedLevel == 4) 
		{
			GameObject.FindWithTag ("mybtns").transform.GetChild (16).gameObject.SetActive (true);
		}
		if (Application.loadedLevel == 8) 
		{
			if(player.GetComponent<HeroController> ().isgunpicked == true)
			{
				GameObject.FindWithTag ("mybtns").transform.GetChild (16).gameObject.SetActive (true);
			}
		}
		peronbtn.SetActive(false);
		carcontrols.SetActive(false);
		// FindWithTag returns only active objects, so this line throws if the car camera is
		// already off. It has to run before the follow camera is sent "SetTar2".
		GameObject.FindWithTag ("carcamera").gameObject.SetActive (false);
		GameObject.FindWithTag ("maincamera2").SendMessageUpwards("SetTar2");
		joysticks.SetActive(true);
		car.SetActive(false);
		// Level 14 is in the list above that hides child 16, and this later write shows it again,
		// so here the later write wins. Child 26 is hidden.
		if (Application.loadedLevel == 14)
		{
			GameObject.FindWithTag ("mybtns").transform.GetChild (26).gameObject.SetActive (false);
			GameObject.FindWithTag ("mybtns").transform.GetChild (16).gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Only raises the static flag on fireController. The shot itself is handled wherever that flag
	/// is read.
	/// </summary>
	void B_FireTank()
	{
		fireController.isBulletFired = true;
	}

	/// <summary>
	/// Hits on ground, destinations, players and enemies never count. On level 14 any other hit
	/// only vibrates the device. On other levels it also adds one to lifecar, so striking a
	/// "walkers" citizen counts as a hit too.
	/// </summary>
	void OnCollisionEnter(Collision col)
	{
		if (Application.loadedLevel == 14) 
		{
			if (col.collider.tag != "ground" && col.collider.tag != "destination" && col.collider.tag != "Player" && col.collider.tag != "CPlayer" && col.collider.tag != "Enemy") 
			{
				Handheld.Vibrate ();
			}
		}
		else
		{
			if (col.collider.tag != "ground" && col.collider.tag != "destination" && col.collider.tag != "Player" && col.collider.tag != "CPlayer" && col.collider.tag != "Enemy") 
			{
				print ("Car is Hitting with some Objects");
				lifecar++;
				Handheld.Vibrate ();
			}
		}
		// Striking a citizen fails the level at once, whatever lifecar is. The citizen's
		// CharterScript is switched off before its death animation plays.
		if (col.collider.tag == "walkers") 
		{
			message.text = "Car hit with Citizen !";
			col.gameObject.GetComponent<CharterScript>().enabled = false;
			col.collider.gameObject.GetComponent<Animation> ().CrossFade ("death");	
			message.gameObject.SetActive (true);
			StartCoroutine (levelfailed ());
		}
		// Destinations are matched by object name, not tag, so each name must match the scene
		// object exactly. Each branch sets destinationcount to the stage it completes.
		if(col.collider.name == "destination")
		{
			destinationcount=1;
			destinationpoint.GetComponent<MapMarker>().isActive = false;
			// The car is snapped to parkpos and made kinematic, so physics cannot move it while
			// the passenger scene plays. The coroutine turns physics back on afterwards.
			car.transform.position=parkpos.transform.position;
			car.transform.rotation=parkpos.transform.rotation;
			destinationpoint.SetActive(false);
			// Destroy takes effect at the end of the frame, so SetActive(false) hides the marker
			// object right away. Later Update checks then see the destroyed object as false.
			Destroy(destinationpoint);
			car.GetComponent<Rigidbody>().isKinematic=true;	
			carcontrols.SetActive(false);
			peronbtn.SetActive(false);
			GameObject.FindWithTag("carcamera").gameObject.SetActive(false);
			GameObject.FindWithTag ("maincamera2").SendMessageUpwards("Destiantion1Cam");
			// Level 4's passenger uses the Animation component (DriveCar). Other levels use
			// Animator parameters (DriveCar001).
			if (Application.loadedLevel == 4) 
			{
				StartCoroutine ("DriveCar");
			}
			else
			{
				StartCoroutine ("DriveCar001");
			}
		}

		// Same parking as the first destination, but the car camera stays on and the level 5
		// sequence runs.
		if (col.collider.name == "destination 001") 
		{
			destinationcount=1;
			destinationpoint.GetComponent<MapMarker>().isActive = false;
			car.transform.position=parkpos.transform.position;
			car.transform.rotation=parkpos.transform.rotation;
			Destroy(destinationpoint);
			car.GetComponent<Rigidbody>().isKinematic=true;	
			carcontrols.SetActive(false);
			peronbtn.SetActive(false);
			StartCoroutine ("DriveCarLevel5");
		}

		if (col.collider.name == "destination levl7") 
		{
			destinationcount=1;
			destinationpoint.GetComponent<MapMarker>().isActive = false;
			car.transform.position=parkpos.transform.position;
			car.transform.rotation=parkpos.transform.rotation;
			Destroy(destinationpoint);
			car.GetComponent<Rigidbody>().isKinematic=true;	
			carcontrols.SetActive(false);
			peronbtn.SetActive(false);
			StartCoroutine ("DriveCarLevel7");
		}

		// Second stop: person1 is moved to oldmannewpos with CharterScript off. DriveCar2 then
		// drives the same person with charterscript2 before the car is freed.
		if(col.collider.name == "destination 2")
		{
			destinationcount=2;
			destinationpoint2.GetComponent<MapMarker>().isActive = false;
			car.transform.position=parkpos2.transform.position;
			car.transform.rotation=parkpos2.transform.rotation;
			destinationpoint2.SetActive(false);
			Destroy(destinationpoint2);
			car.GetComponent<Rigidbody>().isKinematic=true;	
			carcontrols.SetActive(false);
			GameObject.FindWithTag("carcamera").gameObject.SetActive(false);
			person1.GetComponent<CharterScript>().enabled = false;
			peronbtn.SetActive(false);
			person1.SetActive(true);
			person1.transform.position=(oldmannewpos.transform.position);
			person1.transform.rotation=(oldmannewpos.transform.rotation);
			GameObject.FindWithTag ("maincamera2").SendMessageUpwards("Destiantion2Cam");
			StartCoroutine ("DriveCar2");
		}

		// Ends driving for this mission. A separate dummy car appears at parkpos2, and the player
		// is placed 1 unit off it on x and on z. The car is hidden, and the main camera's
		// EnemySpawner starts the on-foot fight.
		if (col.collider.name == "destination 22") 
		{
			HeroController.vehicletaken = 0;
			destinationcount = 2;
			destinationpoint2.GetComponent<MapMarker> ().isActive = false;
			newdummycar.SetActive (true);
			newdummycar.transform.position = parkpos2.transform.position;
			newdummycar.transform.rotation = parkpos2.transform.rotation;
			destinationpoint2.SetActive (false);
			Destroy (destinationpoint2);
			person2.SetActive (true);
			carcontrols.SetActive (false);
			GameObject.FindWithTag ("carcamera").gameObject.SetActive (false);
			GameObject.FindWithTag ("maincamera2").SendMessageUpwards ("SetTar2");
			peronbtn.SetActive (false);
			player.SetActive (true);
			player.transform.position =new Vector3(newdummycar.transform.position.x+1,newdummycar.transform.position.y,newdummycar.transform.position.z+1);
			alljoysticks.SetActive (true);
			GameObject.FindWithTag ("myjoysticks").transform.GetChild (0).gameObject.SetActive (true);
			GameObject.FindWithTag ("mybtns").transform.GetChild (0).gameObject.SetActive (true);
			GameObject.FindWithTag ("mybtns").transform.GetChild (1).gameObject.SetActive (true);
			GameObject.FindWithTag ("mybtns").transform.GetChild (2).gameObject.SetActive (true);
			GameObject.FindWithTag ("mybtns").transform.GetChild (3).gameObject.SetActive (true);
			GameObject.FindWithTag ("mybtns").transform.GetChild (9).gameObject.SetActive (false);
			allbuttons.SetActive (true);
			car.SetActive (false);
			GameObject.FindWithTag ("MainCamera").GetComponent<EnemySpawner> ().enabled = true;
		}

		// Also raises the static level9 flag. The player appears 1 unit off the dummy on x only.
		// Unlike the other handlers, this one does not turn off any map marker.
		if (col.collider.name == "destination lvl9") 
		{
			level9 = true;
			HeroController.vehicletaken = 0;
			destinationcount = 1;
			newdummycar.SetActive (true);
			Destroy (destinationpoint);
			person2.SetActive (true);
			person3.SetActive (true);
			carcontrols.SetActive (false);
			GameObject.FindWithTag ("carcamera").gameObject.SetActive (false);
			GameObject.FindWithTag ("maincamera2").SendMessageUpwards ("SetTar2");
			peronbtn.SetActive (false);
			player.SetActive (true);
			player.transform.position =new Vector3(newdummycar.transform.position.x+1,newdummycar.transform.position.y,newdummycar.transform.position.z);
			alljoysticks.SetActive (true);
			GameObject.FindWithTag ("myjoysticks").transform.GetChild (0).gameObject.SetActive (true);
			GameObject.FindWithTag ("mybtns").transform.GetChild (0).gameObject.SetActive (true);
			GameObject.FindWithTag ("mybtns").transform.GetChild (1).gameObject.SetActive (true);
			GameObject.FindWithTag ("mybtns").transform.GetChild (2).gameObject.SetActive (true);
			GameObject.FindWithTag ("mybtns").transform.GetChild (3).gameObject.SetActive (true);
			GameObject.FindWithTag ("mybtns").transform.GetChild (16).gameObject.SetActive (true);
			GameObject.FindWithTag ("mybtns").transform.GetChild (9).gameObject.SetActive (false);
			allbuttons.SetActive (true);
			car.SetActive (false);
		}

		// Final stop of the club mission. The car stays parked and kinematic, both passengers
		// walk, all input is hidden, and LevelComplete1 shows success after five seconds.
		if (col.collider.name == "destination Club") 
		{
			HeroController.vehicletaken = 0;
			destinationcount = 2;
			destinationpoint2.GetComponent<MapMarker> ().isActive = false;
			car.transform.position = parkpos2.transform.position;
			car.transform.rotation = parkpos2.transform.rotation;
			car.GetComponent<Rigidbody> ().isKinematic = true;	
			destinationpoint2.SetActive (false);
			Destroy (destinationpoint2);
			person2.SetActive (true);
			person2.GetComponent<Animator> ().Play ("walk");
			person3.SetActive (true);
			person3.GetComponent<Animator> ().Play ("walk");
			carcontrols.SetActive (false);
			GameObject.FindWithTag ("carcamera").gameObject.SetActive (false);
			GameObject.FindWithTag ("maincamera2").SendMessageUpwards ("Destiantion1Cam");
			peronbtn.SetActive (false);
			alljoysticks.SetActive (false);
			allbuttons.SetActive (false);
			StartCoroutine ("LevelComplete1");
		}

		// Swaps in the green dummy at parkpos and puts the player 3 units off it on x and 1 unit
		// on z. newdummycar is shown and newdummycar2 is hidden.
		if (col.collider.name == "destination levl8") 
		{
			HeroController.vehicletaken = 0;
			destinationcount = 1;
			dummygreencar.SetActive (true);
			dummygreencar.transform.position = parkpos.transform.position;
			dummygreencar.transform.rotation = parkpos.transform.rotation;
			Destroy (destinationpoint);
			carcontrols.SetActive (false);
			GameObject.FindWithTag ("carcamera").gameObject.SetActive (false);
			GameObject.FindWithTag ("maincamera2").SendMessageUpwards ("SetTar2");
			peronbtn.SetActive (false);
			player.SetActive (true);
			player.transform.position =new Vector3(dummygreencar.transform.position.x+3,dummygreencar.transform.position.y,dummygreencar.transform.position.z+1);
			alljoysticks.SetActive (true);
			GameObject.FindWithTag ("myjoysticks").transform.GetChild (0).gameObject.SetActive (true);
			GameObject.FindWithTag ("mybtns").transform.GetChild (0).gameObject.SetActive (true);
			GameObject.FindWithTag ("mybtns").transform.GetChild (1).gameObject.SetActive (true);
			GameObject.FindWithTag ("mybtns").transform.GetChild (2).gameObject.SetActive (true);
			GameObject.FindWithTag ("mybtns").transform.GetChild (3).gameObject.SetActive (true);
			GameObject.FindWithTag ("mybtns").transform.GetChild (9).gameObject.SetActive (false);
			newdummycar.SetActive (true);
			newdummycar2.SetActive (false);
			allbuttons.SetActive (true);
			car.SetActive (false);
		}

		// Last stage of a three-stop run. Only the car's physics is frozen here; LevelComplete
		// removes input and disables this component.
		if(col.collider.name == "destination 3")
		{
			destinationcount = 3;
			destinationpoint3.GetComponent<MapMarker>().isActive = false;
			destinationpoint3.SetActive(false);
			peronbtn.SetActive(false);
			Destroy(destinationpoint3);
			car.GetComponent<Rigidbody>().isKinematic=true;	
			StartCoroutine ("LevelComplete");
		}

		// The car stays active and kinematic at parkpos, not hidden as in the other hand-offs. The
		// gun object and the main camera's EnemySpawner2 are turned on for the on-foot part.
		if (col.collider.name == "destination lvl12") 
		{
			HeroController.vehicletaken = 0;
			destinationcount = 1;
			car.transform.position = parkpos.transform.position;
			car.transform.rotation = parkpos.transform.rotation;
			car.GetComponent<Rigidbody> ().isKinematic = true;	
			Destroy (destinationpoint);
			carcontrols.SetActive (false);
			GameObject.FindWithTag ("carcamera").gameObject.SetActive (false);
			GameObject.FindWithTag ("maincamera2").SendMessageUpwards ("SetTar2");
			peronbtn.SetActive (false);
			player.SetActive (true);
			gunuse.SetActive (true);
			player.transform.position =new Vector3(car.transform.position.x+3,car.transform.position.y,car.transform.position.z+1);
			alljoysticks.SetActive (true);
			GameObject.FindWithTag ("myjoysticks").transform.GetChild (0).gameObject.SetActive (true);
			GameObject.FindWithTag ("mybtns").transform.GetChild (0).gameObject.SetActive (true);
			GameObject.FindWithTag ("mybtns").transform.GetChild (1).gameObject.SetActive (true);
			GameObject.FindWithTag ("mybtns").transform.GetChild (2).gameObject.SetActive (true);
			GameObject.FindWithTag ("mybtns").transform.GetChild (16).gameObject.SetActive (true);
			GameObject.FindWithTag ("mybtns").transform.GetChild (3).gameObject.SetActive (true);
			GameObject.FindWithTag ("mybtns").transform.GetChild (9).gameObject.SetActive (false);
			GameObject.FindWithTag ("MainCamera").GetComponent<EnemySpawner2> ().enabled = true;
			newdummycar.SetActive (true);
			newdummycar2.SetActive (false);
			allbuttons.SetActive (true);
		}
	}
	
	/// <summary>
	/// The first 0.1-second wait lets the crash message and blast show before the controls and the
	/// four minimap images vanish. The dialog follows one second later.
	/// </summary>
	IEnumerator levelfailed()
	{
		yield return new WaitForSeconds(0.1f);
		racecontrols.SetActive(false);
		pbtn.SetActive(false);
		alljoysticks.SetActive (false);
		map.transform.GetChild(0).GetComponent<Image>().enabled = false;
		map.transform.GetChild(0).GetChild(0).GetComponent<Image>().enabled = false;
		map.transform.GetChild(0).GetChild(0).GetChild(1).GetComponent<Image>().enabled = false;
		map.transform.GetChild (0).GetChild (1).GetComponent<Image> ().enabled = false;
		allbuttons.SetActive (false);
		yield return new WaitForSeconds(1);
		GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Failed ();
		// WaitForSeconds counts scaled time, so both waits above need a nonzero timeScale. Setting
		// it to 0 pauses the game and also stalls any other waiting coroutine.
		Time.timeScale = 0.0f;
	}
	
	/// <summary>
	/// Passenger exit scene for level 4. Control returns 1 + 2.7 = 3.7 seconds after parking, and
	/// the second destination is shown. From then on Update can switch on its marker.
	/// </summary>
	IEnumerator DriveCar()
	{
		yield return new WaitForSeconds(1);
		person1.GetComponent<CharterScript>().enabled = true;
		person1.GetComponent<Animation>().CrossFade("walk");
		yield return new WaitForSeconds(2.7f);
		car.GetComponent<Rigidbody>().isKinematic = false;
		carcontrols.SetActive(true);
		peronbtn.SetActive(true);
		carcamera.SetActive(true);
		person1.SetActive(false);
		destinationpoint2.SetActive(true);
	}

	/// <summary>
	/// The second passenger scene takes 0.5 + 4 = 4.5 seconds. It then frees the car, shows person2
	/// and reveals the third destination.
	/// </summary>
	IEnumerator DriveCar2()
	{
		yield return new WaitForSeconds(0.5f);
		person1.GetComponent<charterscript2>().enabled = true;
		person1.GetComponent<Animation>().CrossFade("walk");
		yield return new WaitForSeconds(4);
		car.GetComponent<Rigidbody>().isKinematic = false;
		carcontrols.SetActive(true);
		carcamera.SetActive(true);
		peronbtn.SetActive(true);
		person1.SetActive(false);
		person2.SetActive(true);
		destinationpoint3.SetActive(true);

	}

	/// <summary>
	/// Start of the success flow. Update stops at once, so the level 14 kill check cannot start it
	/// again on later frames.
	/// </summary>
	IEnumerator LevelComplete()
	{
		// Disabling the component does not stop a running coroutine, but deactivating its
		// GameObject would cut this sequence short.
		enabled = false;
		yield return new WaitForSeconds(0.01f);
		allbuttons.SetActive (false);
		alljoysticks.SetActive (false);
		pbtn.SetActive (false);
		yield return new WaitForSeconds(2);
		GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Success ();
		Time.timeScale=0.0f;
	}

	/// <summary>
	/// Animator version of DriveCar. The bools switch the passenger from idle to running, and
	/// control returns after 1 + 2.3 = 3.3 seconds.
	/// </summary>
	IEnumerator DriveCar001()
	{
		yield return new WaitForSeconds(1);
		person1.GetComponent<CharterScript>().enabled = true;
		person1.GetComponent<Animator>().SetBool("isidle",false);
		person1.GetComponent<Animator>().SetBool("isRuning",true);
		yield return new WaitForSeconds(2.3f);
		car.GetComponent<Rigidbody>().isKinematic = false;
		carcontrols.SetActive(true);
		carcamera.SetActive(true);
		peronbtn.SetActive(true);
		person1.SetActive(false);
		destinationpoint2.SetActive(true);
	}

	/// <summary>
	/// No walking animation: the passenger is hidden after one second and driving returns one
	/// second later. The camera is not touched because the level 5 handler never turned it off.
	/// </summary>
	IEnumerator DriveCarLevel5()
	{
		yield return new WaitForSeconds(1);
		person1.SetActive(false);
		yield return new WaitForSeconds(1);
		car.GetComponent<Rigidbody>().isKinematic = false;
		carcontrols.SetActive(true);
		peronbtn.SetActive(true);
		destinationpoint3.SetActive(true);
	}

	/// <summary>
	/// Animator version with a short 0.1-second start. The passenger walks for 2.3 seconds before
	/// the car is freed and the second destination appears.
	/// </summary>
	IEnumerator DriveCarLevel7()
	{
		yield return new WaitForSeconds(0.1f);
		person1.GetComponent<CharterScript>().enabled = true;
		person1.GetComponent<Animator>().Play("walk");
		yield return new WaitForSeconds(2.3f);
		person1.SetActive(false);
		car.GetComponent<Rigidbody>().isKinematic = false;
		carcontrols.SetActive(true);
		peronbtn.SetActive(true);
		destinationpoint2.SetActive(true);
	}

	/// <summary>
	/// Unlike LevelComplete, this sequence leaves the component enabled, so Update keeps running
	/// during the five-second wait. The club handler has already hidden the controls.
	/// </summary>
	IEnumerator LevelComplete1()
	{
		yield return new WaitForSeconds(5);
		GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Success ();
		Time.timeScale=0.0f;
	}
}
