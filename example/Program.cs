// The start: does the host's part for level 3 and no more. It builds the level's objects with the
// game's own classes, runs frames, presses buttons by sending the messages they send, moves the
// hero as the joystick would, and prints what the game shows.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.AI;

static class Program
{
	static GameObject Make (string name, Transform parent, float x, float y, float z, params Type[] components)
	{
		GameObject go = new GameObject (name, components);
		go.transform.SetParent (parent);
		go.transform.localPosition = new Vector3 (x, y, z);
		return go;
	}

	static T Box<T> (GameObject go, float width, float height, float depth) where T : Collider
	{
		T box = go.AddComponent<T> ();
		box.size = new Vector3 (width, height, depth);
		box.center = new Vector3 (0, height / 2, 0);
		return box;
	}

	static GameObject Hidden (GameObject go)
	{
		go.SetActive (false);
		return go;
	}

	static void Main ()
	{
		// Under Unity the scripts' print lines go to the player log; they are left out here.
		Console.SetError (TextWriter.Null);
		Application.LoadLevel (3);

		GameObject buttons = Make ("mybtns", null, 0, 0, 0);
		buttons.tag = "mybtns";
		for (int i = 0; i < 27; i++)
			Make ("button " + i, buttons.transform, 0, 0, 0).SetActive (i < 4);
		GameObject joysticks = Make ("myjoysticks", null, 0, 0, 0);
		joysticks.tag = "myjoysticks";
		GameObject carcontrols = Hidden (Make ("car controls", null, 0, 0, 0));

		GameObject blood = Hidden (Make ("blood", null, 0, 0, 0));
		GameObject enemy = Hidden (Make ("Enemy", null, 0, 0, 0, typeof (Animator), typeof (AudioSource)));
		enemy.tag = "Enemy";
		Box<BoxCollider> (enemy, 0.6f, 2, 0.6f);
		enemy.AddComponent<NavMeshAgent> ().stoppingDistance = 1;
		EnemyController enemyController = enemy.AddComponent<EnemyController> ();
		enemyController.enemylifecount = 2;
		enemyController.bloodparticles = blood;
		Make ("body", enemy.transform, 0, 0, 0);
		Make ("attack sound", enemy.transform, 0, 0, 0, typeof (AudioSource)).GetComponent<AudioSource> ().enabled = false;

		GameObject mainCamera = Make ("Main Camera", null, 0, 10, -10, typeof (Camera), typeof (GameDialogs), typeof (herohealth));
		mainCamera.tag = "MainCamera";
		GameDialogs dialogs = mainCamera.GetComponent<GameDialogs> ();
		dialogs.successdialog = Hidden (Make ("success dialog", null, 0, 0, 0));
		dialogs.faileddialog = Hidden (Make ("failed dialog", null, 0, 0, 0));
		EnemySpawner spawner = mainCamera.AddComponent<EnemySpawner> ();
		spawner.enabled = false;
		spawner.enemy = enemy;
		spawner.spawnpoints = new[] { Make ("spawn 1", null, -2, 0, 16).transform, Make ("spawn 2", null, -10, 0, 8).transform };

		GameObject hero = Make ("Hero", null, 0, 0, 0, typeof (Animator), typeof (Rigidbody));
		hero.tag = "Player";
		hero.GetComponent<Rigidbody> ().isKinematic = true;
		Box<CapsuleCollider> (hero, 0.6f, 2, 0.6f);
		Box<CharacterController> (hero, 0.6f, 2, 0.6f);
		foreach (string state in new[] { "punch", "attack1", "attack2", "attack4" })
			hero.GetComponent<Animator> ().stateTags [state] = "Action";
		HeroController heroController = hero.AddComponent<HeroController> ();
		heroController.player = hero;
		heroController.raycube = Make ("raycube", hero.transform, 0, 1, 0);
		GameObject[] limbs = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			limbs [i] = Make ("limb " + i, hero.transform, i % 2 == 0 ? 0.15f : -0.15f, i < 2 ? 1 : 0.3f, 0.6f, typeof (AudioSource));
			Box<CapsuleCollider> (limbs [i], 0.5f, 0.5f, 0.5f).enabled = false;
		}
		heroController.rightpunch = limbs [0];
		heroController.leftpunch = limbs [1];
		heroController.rightkick = limbs [2];
		heroController.leftkick = limbs [3];
		heroController.gunleft = Hidden (Make ("holstered gun", hero.transform, 0.2f, 1, 0));
		heroController.gunpick = Hidden (Make ("drawn gun", hero.transform, 0.3f, 1.2f, 0.4f, typeof (LineRenderer), typeof (TargetDefiner), typeof (fireController)));
		heroController.bloodparticles = blood;
		heroController.KilledEnemies = Make ("kills", null, 0, 0, 0, typeof (TextMesh)).GetComponent<TextMesh> ();
		// Not mybtns itself: HeroController looks mybtns up by tag every frame, also after LevelComplete.
		heroController.btns = Make ("controls", null, 0, 0, 0);
		heroController.joysticks = joysticks;
		heroController.pasuebtn = Make ("pause", null, 0, 0, 0);
		heroController.helibtn = Hidden (Make ("heli button", null, 0, 0, 0));
		heroController.carcontrols = carcontrols;

		Make ("maincamera2", null, 0, 3, -6, typeof (Camera), typeof (CameraController)).tag = "maincamera2";
		GameObject.FindWithTag ("maincamera2").GetComponent<CameraController> ().hero = hero.transform;

		GameObject traffic = Make ("Red Car", null, 0, 0, 2.6f, typeof (CharterScript));
		Box<BoxCollider> (traffic, 2, 1.5f, 4);
		GameObject redcar = Hidden (Make ("red car", null, 0, 0, 0, typeof (Rigidbody)));
		redcar.tag = "CPlayer";
		Box<BoxCollider> (redcar, 2, 1.5f, 4);
		Make ("exit point", redcar.transform, -2, 0, 0);
		CarController car = redcar.AddComponent<CarController> ();
		car.player = hero;
		car.car = redcar;
		car.redcardummy = traffic;
		car.carcontrols = carcontrols;
		car.joysticks = joysticks;
		car.peronbtn = buttons.transform.GetChild (5).gameObject;
		heroController.redcar = redcar;
		heroController.redcardummy = traffic;
		GameObject carcamera = Hidden (Make ("car camera", null, 0, 0, 0, typeof (Camera), typeof (RCCCarCamera)));
		carcamera.tag = "carcamera";
		carcamera.GetComponent<RCCCarCamera> ().redcar = redcar.transform;
		heroController.carcamera = carcamera;
		car.carcamera = carcamera;

		GameObject gun = Make ("Gun", null, -2, 0, 8);
		Box<BoxCollider> (gun, 0.5f, 1, 0.5f);
		heroController.gundestination = gun;

		Frames.Run (0.1f);
		Console.WriteLine ("Level 3. The hero faces \"Red Car\": carcount {0}, enter button {1}.", HeroController.carcount, Shown (buttons, 4));
		hero.SendMessage ("CarButton");
		Frames.Run (0.5f);
		Console.WriteLine ("CarButton: hero {0}, red car {1}, exit button {2}, car camera {3}.", Shown (hero), Shown (redcar), Shown (buttons, 5), Shown (carcamera));
		redcar.SendMessage ("PersonBtn");
		Frames.Run (0.5f);
		Console.WriteLine ("PersonBtn: hero {0} at {1}, red car {2}, car camera {3}.", Shown (hero), hero.transform.position, Shown (redcar), Shown (carcamera));
		while (gun.activeSelf) {
			hero.transform.position += Vector3.forward * 2 * Frames.Step;
			Frames.Frame (Frames.Step);
		}
		Frames.Run (0.1f);
		Console.WriteLine ("He walks into the gun: holstered gun {0}, button 16 {1}, EnemySpawner {2}, enemies {3}.", Shown (heroController.gunleft), Shown (buttons, 16),
			spawner.enabled ? "on" : "off", GameObject.FindGameObjectsWithTag ("Enemy").Length);
		int kills = 0, presses = 0;
		while (!dialogs.successdialog.activeSelf && presses < 1000) {
			hero.SendMessage (presses++ % 2 == 0 ? "punchBtn" : "punchBtn2");
			Frames.Run (0.3f);
			if (HeroController.KilledEnemyCount != kills) {
				kills = HeroController.KilledEnemyCount;
				Console.WriteLine ("Kill {0} after {1} punches: the kill count shows {2}, hero damage {3:F1}.", kills, presses, heroController.KilledEnemies.text, mainCamera.GetComponent<herohealth> ().lifecount);
			}
		}
		Console.WriteLine ("Level complete: controls {0}, success dialog {1}, Time.timeScale {2}.", Shown (heroController.btns), Shown (dialogs.successdialog), Time.timeScale);
	}

	static string Shown (GameObject go) { return go.activeInHierarchy ? "shown" : "hidden"; }

	static string Shown (GameObject parent, int child) { return Shown (parent.transform.GetChild (child).gameObject); }
}
