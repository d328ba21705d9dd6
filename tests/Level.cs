/*
 * Builds, in code, the scene objects a level's scripts expect, and hands the live objects to the
 * tests. The constructor loads the level index. It then makes the button row, the joysticks, a
 * template enemy, the main camera with its spawners, the hero with limbs and guns, and the two
 * follow cameras. Named is the one shared cache: the first request for a name makes the object and
 * applies rules by name. Fill calls Named for each empty public field, so every script naming an
 * object gets the same instance. Entries stored straight into the cache, such as mybtns and the
 * joystick aliases, go in before any Fill; otherwise Fill would make a bare object under that
 * name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

// The stand-in holds one scene, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Builds a level as its scene would hold it: the hero with HeroController, the cameras, the
/// buttons and joysticks, and every object a script's public field names, made once by that name
/// and shared by every script that names it.
/// </summary>
class Level
{
	/// <summary>
	/// Fill leaves public fields with these names untouched, so they stay null until the running
	/// scripts assign them.
	/// </summary>
	static readonly string[] setWhilePlaying = { "vehicle", "playerCar", "target", "Enemy_1", "Enemy_2", "Enemy_3" };
	/// <summary>
	/// Named tags each of these with its own name and makes it inactive. FindGameObjectsWithTag
	/// skips inactive objects, so a tag search that finds one is seeing an active copy.
	/// </summary>
	static readonly string[] prefabs = { "bloodparticles", "enemyblood", "blastparticles", "blast", "deadgunman" };
	/// <summary>
	/// Named makes these inactive the first time they are named, so a test that sees one shown
	/// knows a script turned it on.
	/// </summary>
	static readonly string[] hiddenAtStart = { "carcamera", "carcontrols", "notenoughcash", "helibtn", "successdialog", "faileddialog" };
	/// <summary>
	/// Indexed by vehicle number n, from 1 to 16; slot 0 is null and no test here passes 0. These
	/// three tables line up by n.
	/// </summary>
	static readonly string[] vehicleNames = { null, "Red Car", "Green Car", "Hummer Car", "Yellow Car", "White Car", "Red Racing Car", "Tank 1", "Tank 2", "Tank 3", "Tank 4", "Police Car 1", "Police Car 2", "Ambulance", "Police Car 3", "Police Car 4", "Police Heli" };
	/// <summary>
	/// The drivable copy's field name. The traffic copy is this name plus "dummy", so n = 1 gives
	/// redcar and redcardummy.
	/// </summary>
	public static readonly string[] vehicleFields = { null, "redcar", "greencar", "hummercar", "yellowcar", "whitecar", "redracercar", "t1", "t2", "t3", "t4", "policecar1", "policecar2", "ambulance", "policecar3", "policecar4", "helicopter" };
	/// <summary>
	/// The button handed to CarController as peronbtn, by n: n = 1 gives button 5. Only slots up to
	/// 15 are read, since n = 16 takes the helicopter branch.
	/// </summary>
	static readonly int[] exitButtons = { 0, 5, 6, 7, 8, 9, 10, 12, 13, 14, 15, 20, 21, 22, 24, 25 };

	/// <summary>
	/// Holds one object per name, but several keys may hold the same object, as joysticks and
	/// personjoy do.
	/// </summary>
	readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject> ();
	public readonly GameObject hero, buttons, mainCamera, enemy, camera2;
	public readonly HeroController heroController;

	public Level (int index)
	{
		// Sends everything written to standard error to nowhere for the rest of the process, not
		// just for this level.
		Console.SetError (TextWriter.Null);
		Application.LoadLevel (index);
		buttons = named ["mybtns"] = Make ("mybtns");
		buttons.tag = "mybtns";
		// Children are made in index order, which Button relies on: child i is button i. Only
		// buttons 0 to 3 start shown.
		for (int i = 0; i < 27; i++)
			Make ("button " + i, buttons).SetActive (i < 4);
		// A script field named helicoptertopersonbtn and Button (23) are then the same object.
		named ["helicoptertopersonbtn"] = Button (23);
		GameObject joysticks = Named ("alljoysticks");
		joysticks.tag = "myjoysticks";
		// joysticks and personjoy share joystick 0; the helicopter's two sticks are joysticks 1
		// and 2.
		named ["joysticks"] = named ["personjoy"] = Make ("joystick 0", joysticks);
		named ["helijoy1"] = Make ("joystick 1", joysticks);
		named ["helijoy2"] = Make ("joystick 2", joysticks);
		// The key policecae3 maps to the object made for policecar3, so a field by either name
		// gets one object.
		named ["policecae3"] = Named ("policecar3");

		// A template, inactive once set up: the spawners get it as their enemy, and Enemy makes
		// copies of it.
		enemy = Make ("Enemy", null, 0, 0, 0, typeof (Animator), typeof (AudioSource));
		enemy.tag = "Enemy";
		Box<BoxCollider> (enemy, 0.6f, 2, 0.6f);
		enemy.AddComponent<NavMeshAgent> ().stoppingDistance = 1;
		// Three lives, so one shot leaves the count at 2, as the tank-fire test expects.
		enemy.AddComponent<EnemyController> ().enemylifecount = 3;
		enemy.GetComponent<EnemyController> ().bloodparticles = Named ("enemyblood");
		Make ("body", enemy);
		Make ("attack sound", enemy, 0, 0, 0, typeof (AudioSource));
		enemy.SetActive (false);

		mainCamera = Make ("Main Camera", null, 0, 10, -10, typeof (Camera), typeof (GameDialogs), typeof (herohealth), typeof (EnemySpawner), typeof (EnemySpawner1), typeof (EnemySpawner2), typeof (EnemySpawner4));
		mainCamera.tag = "MainCamera";
		Fill (mainCamera.GetComponent<GameDialogs> ());
		// Spawners start disabled so a test can see exactly which ones entering a vehicle turns
		// on. Each gets its own spawn point at (40, 0, 40), away from the origin.
		foreach (EnemySpawner spawner in mainCamera.GetComponents<EnemySpawner> ()) {
			spawner.enabled = false;
			spawner.enemy = enemy;
			spawner.spawnpoints = new[] { Make ("spawn point", null, 40, 0, 40).transform };
		}

		// The object made for player is the hero, also filed under hero so fields of either name
		// get it.
		hero = Named ("player");
		named ["hero"] = hero;
		hero.tag = "Player";
		hero.AddComponent<Animator> ();
		hero.AddComponent<Rigidbody> ().isKinematic = true;
		Box<CapsuleCollider> (hero, 0.6f, 2, 0.6f);
		Box<CharacterController> (hero, 0.6f, 2, 0.6f);
		// Marks the hero's attack states with the animator tag Action.
		foreach (string state in new[] { "punch", "attack1", "attack2", "attack4" })
			hero.GetComponent<Animator> ().stateTags [state] = "Action";
		heroController = hero.AddComponent<HeroController> ();
		// Set before Fill (heroController) below; Fill skips non-null fields, so it keeps this.
		heroController.raycube = Make ("raycube", hero, 0, 1, 0);
		string[] limbs = { "rightpunch", "leftpunch", "rightkick", "leftkick" };
		// Even i sits at x 0.15, odd i at -0.15; the first two at height 1, the rest at 0.3; all
		// 0.6 ahead. So leftkick, i = 3, sits at (-0.15, 0.3, 0.6). Their colliders start
		// disabled.
		for (int i = 0; i < 4; i++) {
			GameObject limb = Named (limbs [i]);
			limb.transform.SetParent (hero.transform);
			limb.transform.localPosition = new Vector3 (i % 2 == 0 ? 0.15f : -0.15f, i < 2 ? 1 : 0.3f, 0.6f);
			limb.AddComponent<AudioSource> ();
			Box<CapsuleCollider> (limb, 0.5f, 0.5f, 0.5f).enabled = false;
		}
		GameObject gun = Named ("gunpick");
		gun.transform.SetParent (hero.transform);
		gun.transform.localPosition = new Vector3 (0.3f, 1.2f, 0.4f);
		gun.AddComponent<LineRenderer> ().enabled = false;
		gun.AddComponent<TargetDefiner> ().enabled = false;
		gun.AddComponent<fireController> ();
		gun.SetActive (false);
		Named ("gunleft").transform.SetParent (hero.transform);
		Named ("gunleft").SetActive (false);
		// Renamed Gun but still cached under gundestination, so fields of that name find this
		// pickup at (-20, 0, 0).
		GameObject pickup = Named ("gundestination");
		pickup.name = "Gun";
		pickup.transform.position = new Vector3 (-20, 0, 0);
		Box<BoxCollider> (pickup, 0.5f, 1, 0.5f);
		// Runs after the hero is set up, so the objects set above are kept and only fields still
		// empty are named and made.
		Fill (heroController);

		GameObject carcamera = Named ("carcamera");
		carcamera.tag = "carcamera";
		carcamera.AddComponent<Camera> ();
		Fill (carcamera.AddComponent<RCCCarCamera> ());
		// Starts at (0, 3, -6), the spot CameraFollows expects for a target at the origin facing
		// +z: 0 - 6 × (0, 0, 1) + 3 × up.
		camera2 = Make ("maincamera2", null, 0, 3, -6, typeof (CameraController));
		camera2.tag = "maincamera2";
		Fill (camera2.GetComponent<CameraController> ());
	}

	public GameObject Button (int index) { return buttons.transform.GetChild (index).gameObject; }

	/// <summary>
	/// Vehicle n (its carcount): the traffic copy, named as the probe knows it, and the drivable
	/// copy, hidden, with its CarController or HelicopterController; returns the drivable copy.
	/// </summary>
	public GameObject Vehicle (int n)
	{
		// Call once per n per level: a second call would give the cached objects a second collider
		// and controller.
		GameObject dummy = Named (vehicleFields [n] + "dummy");
		dummy.name = vehicleNames [n];
		// Spreads the traffic copies along x: n = 3 stands at (30, 0, 20).
		dummy.transform.position = new Vector3 (10 * n, 0, 20);
		Box<BoxCollider> (dummy, 2, 1.5f, 4);
		dummy.AddComponent<CharterScript> ();
		Marker (dummy);
		GameObject drivable = Named (vehicleFields [n]);
		drivable.tag = n == 16 ? "heli" : "CPlayer";
		Box<BoxCollider> (drivable, 2, 1.5f, 4);
		drivable.AddComponent<Rigidbody> ();
		// As the drivable copy's first child, the exit point is what the tests read as GetChild
		// (0); it sits 2 along the car's local -x.
		Make ("exit point", drivable, -2, 0, 0);
		if (n == 16) {
			HelicopterController heli = drivable.AddComponent<HelicopterController> ();
			heli.raycube = Make ("heli raycube", drivable, 0, 0.5f, 0);
			Fill (heli);
		} else {
			// Vehicles 7 to 10 are the tanks in vehicleNames; each gets a barrel child with its
			// own fireController.
			if (n >= 7 && n <= 10)
				Make ("barrel", drivable, 0, 1, 0, typeof (fireController));
			CarController car = drivable.AddComponent<CarController> ();
			// Set before Fill, which skips non-null fields, so these survive it.
			car.car = drivable;
			car.redcardummy = dummy;
			car.peronbtn = Button (exitButtons [n]);
			Fill (car);
		}
		// Stays hidden until the hero enters; the traffic copy is the one placed in the level.
		drivable.SetActive (false);
		return drivable;
	}

	/// <summary>Faces vehicle n and enters it, as the probe and the enter button do; returns the drivable copy.</summary>
	public GameObject Drive (int n)
	{
		GameObject drivable = Vehicle (n);
		// The 0.1 s of frames before the message let per-frame scripts see the hero facing the
		// dummy. The 0.2 s after let the switch settle before the caller checks it.
		Face (Named (vehicleFields [n] + "dummy"));
		Frames.Run (0.1f);
		// The helicopter is entered by HeliCopterPick, every other vehicle by CarButton.
		hero.SendMessage (n == 16 ? "HeliCopterPick" : "CarButton");
		Frames.Run (0.2f);
		return drivable;
	}

	/// <summary>A new box of that name and tag at the offset from the object, touched from the next frame on.</summary>
	public static GameObject Obstacle (GameObject near, string name, string tag, float x, float y, float z)
	{
		// The obstacle is a root object, so it does not move with the vehicle. An offset of (0, 0,
		// 0) puts it inside the vehicle's own box.
		Vector3 at = near.transform.position;
		GameObject obstacle = Make (name, null, at.x + x, at.y + y, at.z + z);
		obstacle.tag = tag;
		Box<BoxCollider> (obstacle, 1, 1, 1);
		return obstacle;
	}

	/// <summary>Whether the on-foot camera sits behind and above the target, as CameraController puts it.</summary>
	public bool CameraFollows (GameObject target)
	{
		// For a target at (10, 0, 20) facing +z this is (10, 3, 14), and the camera must be within
		// 0.01 of it.
		Vector3 behind = target.transform.position - target.transform.forward * 6 + Vector3.up * 3;
		return Vector3.Distance (camera2.transform.position, behind) < 0.01f;
	}

	/// <summary>Puts the hero 0.5 in front of the target's box, facing it.</summary>
	public void Face (GameObject target)
	{
		// A dummy at (10, 0, 20) puts the hero at (10, 0, 17.5), while its 4-deep box reaches z
		// 18.
		hero.transform.position = target.transform.position + new Vector3 (0, 0, -2.5f);
		hero.transform.rotation = Quaternion.identity;
	}

	public GameObject Enemy (float x, float z)
	{
		return (GameObject)UnityEngine.Object.Instantiate (enemy, new Vector3 (x, 0, z), Quaternion.identity);
	}

	public static bool Shown (params GameObject[] objects)
	{
		// Reads activeSelf, not whether a parent is active, and returns true when given no
		// objects; Hidden does the same.
		return Array.TrueForAll (objects, go => go.activeSelf);
	}

	public static bool Hidden (params GameObject[] objects)
	{
		return Array.TrueForAll (objects, go => !go.activeSelf);
	}

	/// <summary>The scene's object of that name, made the first time it is named.</summary>
	public GameObject Named (string name)
	{
		// The rules below apply only when the object is first made; objects stored straight into
		// the cache skip them.
		if (!named.TryGetValue (name, out GameObject go)) {
			go = named [name] = Make (name);
			if (name.StartsWith ("destinationpoint"))
				Marker (go);
			if (name.StartsWith ("life"))
				go.AddComponent<Renderer> ();
			if (name.StartsWith ("person")) {
				go.AddComponent<CharterScript> ().enabled = false;
				go.AddComponent<charterscript2> ().enabled = false;
				go.AddComponent<Animation> ();
				go.AddComponent<Animator> ();
			}
			// The map gets mask as child 0, inside it frame (child 0) and arrow (child 1), and
			// inside frame roads (child 0) and player icon (child 1); roads has no Image.
			if (name == "map") {
				GameObject mask = Make ("mask", go, 0, 0, 0, typeof (Image));
				GameObject frame = Make ("frame", mask, 0, 0, 0, typeof (Image));
				Make ("roads", frame);
				Make ("player icon", frame, 0, 0, 0, typeof (Image));
				Make ("arrow", mask, 0, 0, 0, typeof (Image));
			}
			if (Array.IndexOf (prefabs, name) >= 0)
				go.tag = name;
			if (Array.IndexOf (hiddenAtStart, name) >= 0 || Array.IndexOf (prefabs, name) >= 0)
				go.SetActive (false);
		}
		return go;
	}

	/// <summary>Gives each unassigned public object field of a script the scene's object of that name.</summary>
	public void Fill (object script)
	{
		// GetFields returns public fields only. A field already set, static, or listed in
		// setWhilePlaying is left alone.
		foreach (FieldInfo field in script.GetType ().GetFields ()) {
			if (field.GetValue (script) != null || field.IsStatic || Array.IndexOf (setWhilePlaying, field.Name) >= 0)
				continue;
			if (field.FieldType == typeof (GameObject))
				field.SetValue (script, Named (field.Name));
			if (field.FieldType == typeof (Transform))
				field.SetValue (script, Named (field.Name).transform);
			if (field.FieldType == typeof (TextMesh))
				field.SetValue (script, Named (field.Name).GetComponent<TextMesh> () ?? Named (field.Name).AddComponent<TextMesh> ());
			// Each Material field gets its own new material; fields of other types are left as
			// they are.
			if (field.FieldType == typeof (Material))
				field.SetValue (script, new Material ());
		}
	}

	public static MapMarker Marker (GameObject go)
	{
		MapMarker marker = go.AddComponent<MapMarker> ();
		// The icon is a separate root object with an Image, not a child of the marked object.
		marker.icon = Make ("icon", null, 0, 0, 0, typeof (Image)).GetComponent<Image> ();
		return marker;
	}

	public static GameObject Make (string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, params Type[] components)
	{
		GameObject go = new GameObject (name, components);
		// With no parent the object is a root, so the local position given is its world position.
		go.transform.SetParent (parent ? parent.transform : null);
		go.transform.localPosition = new Vector3 (x, y, z);
		return go;
	}

	public static T Box<T> (GameObject go, float width, float height, float depth) where T : Collider
	{
		T box = go.AddComponent<T> ();
		box.size = new Vector3 (width, height, depth);
		// The center sits at half the height, so the box stands on the object's origin: height 2
		// spans y 0 to 2.
		box.center = new Vector3 (0, height / 2, 0);
		return box;
	}
}
