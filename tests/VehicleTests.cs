/*
 * Checks vehicle behavior end to end on levels built by Level. Each test builds a fresh level by
 * index and enters a vehicle with Drive. It then drops tagged boxes on it with Obstacle or sends
 * it a message such as PersonBtn or HeliPerson, and runs frames with Frames.Run. Finally it reads
 * what is shown or hidden, the dialogs, Time.timeScale and static fields on HeroController and
 * CarController. Those static fields outlive a level, so some tests set them before acting or
 * clear them at the end. An object a test expects to see turned on is often hidden first, so
 * seeing it shown proves the code under test did it.
 */
using UnityEngine;
using Xunit;

/// <summary>Driving and flying: the jobs of CarController and HelicopterController, and their rules.</summary>
public class VehicleTests
{
	// Obstacles ahead of the helicopter, left, right and below, each in reach of its ray.
	static readonly float[,] rays = { { 0, 0, 1.8f }, { -1.8f, 0, 0 }, { 1.8f, 0, 0 }, { 0, -1, 0 } };

	[Fact]
	public void OnLevel14TheTankTurnsTheSecondSpawnerOnWhenItStarts ()
	{
		// Vehicle 8 is t2, one of the tanks; entering it also sets the static istankpicked and
		// shows button 26.
		Level level = new Level (14);
		GameObject tank = level.Drive (8);
		Assert.True (tank.activeSelf && level.Button (26).activeSelf && HeroController.istankpicked);
		Assert.True (level.mainCamera.GetComponent<EnemySpawner2> ().enabled);
		Assert.False (level.mainCamera.GetComponent<EnemySpawner> ().enabled);
	}

	[Fact]
	public void EachCrashPaintsALifeMarkerAndTheSeventhFailsTheLevel ()
	{
		Level level = new Level (3);
		GameObject car = level.Drive (1);
		CarController controller = car.GetComponent<CarController> ();
		// A wall at the car's own position overlaps its box at once, and 0.04 s of frames lets
		// each crash register. The walls are never removed, so each pass adds one more.
		for (int crash = 1; crash <= 7; crash++) {
			Level.Obstacle (car, "wall", "building", 0, 0, 0);
			Frames.Run (0.04f);
			Assert.Equal (crash, controller.lifecar);
			// Crash k paints life marker k with the car's theNewMaterial and leaves marker k + 1
			// unpainted. The check stops at 7 so Named never makes a life8 object.
			Assert.Same (controller.theNewMaterial, level.Named ("life" + crash).GetComponent<Renderer> ().material);
			Assert.True (crash == 7 || level.Named ("life" + (crash + 1)).GetComponent<Renderer> ().material == null);
		}
		// After the seventh crash a blast particle copy exists, message2 carries the warning, and
		// the other message, buttons and joysticks are hidden.
		Assert.NotEmpty (GameObject.FindGameObjectsWithTag ("blastparticles"));
		Assert.Equal ("Drive Carefully !", controller.message2.text);
		Assert.True (Level.Shown (controller.message2.gameObject) && Level.Hidden (controller.message.gameObject, level.Named ("allbuttons"), level.Named ("alljoysticks")));
		// After another 0.1 s the race controls and pbtn are hidden. The four Images built under
		// the map (mask, frame, player icon and arrow) are all off.
		Frames.Run (0.1f);
		Assert.True (Level.Hidden (level.Named ("racecontrols"), level.Named ("pbtn"), level.Named ("faileddialog")));
		Transform mask = level.Named ("map").transform.GetChild (0);
		foreach (Transform image in new[] { mask, mask.GetChild (0), mask.GetChild (0).GetChild (1), mask.GetChild (1) })
			Assert.False (image.GetComponent<UnityEngine.UI.Image> ().enabled);
		// The failed dialog shows about 1.1 s after the last crash, with the time scale set to 0.
		Frames.Run (1f);
		Assert.True (level.Named ("faileddialog").activeSelf);
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void SomeTagsNeverCostALifeNorDoesACrashOnLevel14AndAWalkerFailsTheLevel ()
	{
		Level level = new Level (3);
		GameObject car = level.Drive (1);
		// None of these five tags adds to lifecar, even with all five boxes overlapping the car at
		// once.
		foreach (string tag in new[] { "ground", "destination", "Player", "CPlayer", "Enemy" })
			Level.Obstacle (car, "thing", tag, 0, 0, 0);
		Frames.Run (0.04f);
		Assert.Equal (0, car.GetComponent<CarController> ().lifecar);
		GameObject walker = Level.Obstacle (car, "walker", "walkers", 0, 0, 0);
		// A walker needs CharterScript and Animation. The hit plays its death clip, turns its
		// CharterScript off and shows the citizen message.
		walker.AddComponent<CharterScript> ();
		walker.AddComponent<Animation> ();
		Frames.Run (0.04f);
		Assert.Equal ("Car hit with Citizen !", level.Named ("message").GetComponent<TextMesh> ().text);
		Assert.True (level.Named ("message").activeSelf && walker.GetComponent<Animation> ().IsPlaying ("death"));
		Assert.False (walker.GetComponent<CharterScript> ().enabled);
		Frames.Run (1.1f);
		Assert.True (level.Named ("faileddialog").activeSelf);
		// On level 14 even a building costs no life.
		level = new Level (14);
		car = level.Drive (1);
		Level.Obstacle (car, "wall", "building", 0, 0, 0);
		Frames.Run (0.04f);
		Assert.Equal (0, car.GetComponent<CarController> ().lifecar);
	}

	[Fact]
	public void TheFirstDestinationPlaysThePassengerSceneThenHandsTheCarBack ()
	{
		Level level = new Level (4);
		GameObject car = level.Drive (1), person = level.Named ("person1");
		// parkpos is moved so the car's jump to it can be seen. destinationpoint2 is hidden so
		// that seeing it later proves the scene turned it on.
		level.Named ("parkpos").transform.position = new Vector3 (50, 0, 50);
		level.Named ("destinationpoint2").SetActive (false);
		Level.Obstacle (car, "destination", "destination", 0, 0, 0);
		Frames.Run (0.04f);
		Assert.Equal (1, CarController.destinationcount);
		Assert.Equal (new Vector3 (50, 0, 50), car.transform.position);
		// The Unity null comparison reports destinationpoint as destroyed, while the car is frozen
		// as kinematic.
		Assert.True (car.GetComponent<Rigidbody> ().isKinematic && level.Named ("destinationpoint") == null);
		Assert.True (Level.Hidden (level.Named ("carcontrols"), level.Named ("carcamera"), level.Button (5)));
		Assert.True (level.CameraFollows (level.Named ("destinationview1")));
		// After 1 s person1 walks. After 3.7 s in all the car is handed back with its controls,
		// and person1 is gone.
		Frames.Run (1f);
		Assert.True (person.GetComponent<CharterScript> ().enabled && person.GetComponent<Animation> ().IsPlaying ("walk"));
		Frames.Run (2.7f);
		Assert.False (car.GetComponent<Rigidbody> ().isKinematic);
		Assert.True (Level.Shown (level.Named ("carcontrols"), level.Named ("carcamera"), level.Button (5), level.Named ("destinationpoint2")));
		Assert.False (person.activeSelf);
		// On level 5 the same destination makes person1 run.
		level = new Level (5);
		car = level.Drive (1);
		Level.Obstacle (car, "destination", "destination", 0, 0, 0);
		Frames.Run (1.04f);
		Assert.True (level.Named ("person1").GetComponent<Animator> ().GetBool ("isRuning"));
	}

	[Fact]
	public void TheMidwayDestinationsShowTheNextPointWhenTheirSceneEnds ()
	{
		// Each destination name goes with the point its scene reveals and the scene's length in
		// seconds.
		string[] names = { "destination 001", "destination levl7", "destination 2" };
		string[] next = { "destinationpoint3", "destinationpoint2", "destinationpoint3" };
		float[] seconds = { 2, 2.4f, 4.5f };
		for (int i = 0; i < 3; i++) {
			Level level = new Level (3);
			GameObject car = level.Drive (1);
			level.Named (next [i]).SetActive (false);
			Level.Obstacle (car, names [i], "destination", 0, 0, 0);
			// The checks fall 0.06 s either side of the scene's end. For destination levl7, at
			// 2.34 s the car is still frozen and destinationpoint2 hidden; at 2.46 s both have
			// changed.
			Frames.Run (seconds [i] - 0.06f);
			Assert.True (car.GetComponent<Rigidbody> ().isKinematic && !level.Named (next [i]).activeSelf);
			Frames.Run (0.12f);
			Assert.True (Level.Shown (level.Named ("carcontrols"), level.Button (5), level.Named (next [i])));
			Assert.False (car.GetComponent<Rigidbody> ().isKinematic);
		}
	}

	[Fact]
	public void TheDestinationsThatSetTheHeroDownPutHimBesideTheParkedCar ()
	{
		string[] names = { "destination 22", "destination lvl9", "destination levl8", "destination lvl12" };
		string[] parked = { "newdummycar", "newdummycar", "dummygreencar", "redcar" };
		float[] offsets = { 1, 1, 3, 3 };
		for (int i = 0; i < 4; i++) {
			Level level = new Level (3);
			GameObject car = level.Drive (1);
			// Moving all three places to (60, 0, 60) makes the expected x 60 plus the offset. For
			// destination levl8 that is 63, checked to three decimals.
			foreach (string place in new[] { "parkpos", "parkpos2", "newdummycar" })
				level.Named (place).transform.position = new Vector3 (60, 0, 60);
			Level.Obstacle (car, names [i], "destination", 0, 0, 0);
			Frames.Run (0.04f);
			Assert.Equal (0, HeroController.vehicletaken);
			Assert.True (Level.Shown (level.hero, level.Named (parked [i]), level.Button (0), level.Button (3), level.Named ("joysticks")));
			Assert.True (Level.Hidden (level.Named ("carcontrols"), level.Named ("carcamera")) && level.CameraFollows (level.hero));
			Assert.Equal (60 + offsets [i], level.hero.transform.position.x, 3);
			// The car is hidden in every case but destination lvl12, whose parked object is
			// redcar, the drivable car itself.
			Assert.Equal (i != 3, !car.activeSelf);
			// Each destination also has its own side effect: a spawner on, the level9 flag with
			// button 16, the newdummycar swap, or the gun with EnemySpawner2.
			if (i == 0)
				Assert.True (level.mainCamera.GetComponent<EnemySpawner> ().enabled);
			if (i == 1)
				Assert.True (CarController.level9 && level.Button (16).activeSelf);
			if (i == 2)
				Assert.True (level.Named ("newdummycar").activeSelf && !level.Named ("newdummycar2").activeSelf);
			if (i == 3)
				Assert.True (level.Named ("gunuse").activeSelf && level.mainCamera.GetComponent<EnemySpawner2> ().enabled);
		}
		// level9 is static and outlives the level, so it is cleared for later tests.
		CarController.level9 = false;
	}

	[Fact]
	public void TheLastDestinationsCompleteTheLevel ()
	{
		string[] names = { "destination 3", "destination Club" };
		float[] seconds = { 2.01f, 5 };
		for (int i = 0; i < 2; i++) {
			Level level = new Level (3);
			GameObject car = level.Drive (1);
			Level.Obstacle (car, names [i], "destination", 0, 0, 0);
			Frames.Run (0.1f);
			Assert.True (Level.Hidden (level.Named ("allbuttons"), level.Named ("alljoysticks"), level.Button (5)));
			// With 0.1 s already run, the dialog is checked 0.04 s before and 0.06 s after the
			// given time: for destination 3, at 1.97 s and 2.07 s.
			Frames.Run (seconds [i] - 0.14f);
			Assert.False (level.Named ("successdialog").activeSelf);
			Frames.Run (0.1f);
			Assert.True (level.Named ("successdialog").activeSelf);
			Assert.Equal (0, Time.timeScale);
		}
	}

	[Fact]
	public void PersonBtnParksTheDummyWhereTheCarIsAndSetsTheHeroDownBesideIt ()
	{
		Level level = new Level (3);
		GameObject car = level.Drive (1), dummy = level.Named ("redcardummy");
		// A turned car raised off the ground shows that PersonBtn copies the car's full pose to
		// the dummy, with y raised by 0.1 for vehicle 1.
		car.transform.position = new Vector3 (5, 2, 5);
		car.transform.rotation = Quaternion.Euler (0, 90, 0);
		car.SendMessage ("PersonBtn");
		Assert.Equal (new Vector3 (5, 2.1f, 5), dummy.transform.position);
		Assert.Equal (car.transform.rotation, dummy.transform.rotation);
		Assert.False (dummy.GetComponent<CharterScript> ().enabled || HeroController.ispointing);
		// The hero lands on the exit point, the car's first child. Turned 90° about y, its local
		// (-2, 0, 0) lies at world (5, 2, 7).
		Assert.Equal (car.transform.GetChild (0).position, level.hero.transform.position);
		Assert.True (level.hero.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("idle"));
		Assert.True (Level.Shown (dummy, level.hero, level.Named ("joysticks"), level.Button (0), level.Button (3), level.Button (16)));
		Assert.True (Level.Hidden (car, level.Button (5), level.Named ("carcontrols"), level.Named ("carcamera")));
		// The camera check waits a frame; the other checks hold right after the message.
		Frames.Run (0.04f);
		Assert.True (level.CameraFollows (level.hero));
	}

	[Fact]
	public void PersonBtnParksEachDummyAtItsOwnHeight ()
	{
		// The expected rise of each dummy above its car, indexed by n, with slot 0 unused. Each
		// car is placed at y 1, so vehicle 7 must park at 0.17.
		float[] offsets = { 0, 0.1f, 0.1f, 0.4f, -0.7f, -0.1f, 0, -0.83f, -0.8f, -0.83f, -0.8f, -0.67f, 0, -0.7f, -0.7f, 0 };
		Level level = new Level (3);
		// All fifteen cars share one level, each at its own z so they stay apart; the helicopter,
		// 16, is set down by HeliPerson in its own test.
		for (int n = 1; n <= 15; n++) {
			GameObject car = level.Drive (n);
			car.transform.position = new Vector3 (-40, 1, 10 * n);
			car.SendMessage ("PersonBtn");
			Assert.Equal (1 + offsets [n], car.GetComponent<CarController> ().redcardummy.transform.position.y, 3);
		}
	}

	[Fact]
	public void PersonBtnTurnsTheMissionCarsMarkerBackOnByLevelAndDestinationCount ()
	{
		// vehicle, its mission level, destinationcount, then whether its marker is back on
		int[,] cases = { { 2, 10, 0, 1 }, { 3, 10, 1, 1 }, { 5, 6, 2, 1 }, { 5, 9, 1, 1 }, { 6, 4, 0, 1 }, { 13, 7, 2, 1 }, { 13, 7, 3, 0 }, { 2, 3, 0, 0 } };
		// Each marker is forced off first, so only PersonBtn can turn it on. With the ambulance,
		// 13, on level 7 the marker comes back at destinationcount 2 but not at 3; vehicle 2 on
		// level 3 leaves it off.
		for (int i = 0; i < cases.GetLength (0); i++) {
			Level level = new Level (cases [i, 1]);
			GameObject car = level.Drive (cases [i, 0]);
			// destinationcount is static, so each case sets it outright after Drive.
			CarController.destinationcount = cases [i, 2];
			MapMarker marker = car.GetComponent<CarController> ().redcardummy.GetComponent<MapMarker> ();
			marker.isActive = false;
			car.SendMessage ("PersonBtn");
			Assert.Equal (cases [i, 3] == 1, marker.isActive);
		}
	}

	[Fact]
	public void PersonBtnShowsTheGunButtonByLevel ()
	{
		// level, then whether button 16 shows before and after (level 8 leaves it while no gun is bought)
		int[,] cases = { { 4, 0, 1 }, { 5, 1, 0 }, { 8, 1, 1 }, { 14, 0, 1 } };
		for (int i = 0; i < cases.GetLength (0); i++) {
			Level level = new Level (cases [i, 0]);
			GameObject car = level.Drive (1);
			// Button 16 is given its before state and button 26 is shown. PersonBtn then hides
			// button 26 on every level but 14.
			level.Button (16).SetActive (cases [i, 1] == 1);
			level.Button (26).SetActive (true);
			car.SendMessage ("PersonBtn");
			Assert.Equal (cases [i, 2] == 1, level.Button (16).activeSelf);
			Assert.Equal (cases [i, 0] != 14, level.Button (26).activeSelf);
		}
	}

	[Fact]
	public void B_FireTankShootsTheEnemyInFrontOfTheTank ()
	{
		Level level = new Level (3);
		GameObject tank = level.Drive (7);
		// Tank 7 faces +z as made, so an enemy 5 along z is straight in front. Its NavMeshAgent is
		// turned off so it stays put.
		GameObject enemy = level.Enemy (tank.transform.position.x, tank.transform.position.z + 5);
		enemy.GetComponent<UnityEngine.AI.NavMeshAgent> ().enabled = false;
		Frames.Run (0.04f);
		tank.SendMessage ("B_FireTank");
		Frames.Run (0.04f);
		// One shot takes one of the enemy's three lives, clears the fired flag and spawns exactly
		// one enemyblood copy.
		Assert.Equal (2, enemy.GetComponent<EnemyController> ().enemylifecount);
		Assert.False (fireController.isBulletFired);
		Assert.Single (GameObject.FindGameObjectsWithTag ("enemyblood"));
	}

	[Fact]
	public void OnLevel14TheTankCountsKillsTakesDamageAndCompletesAt20 ()
	{
		Level level = new Level (14);
		GameObject tank = level.Drive (8);
		// An enemy 1 ahead of the tank; 2.02 s later herohealth's lifecount must lie between 0.95
		// and 1.03.
		level.Enemy (tank.transform.position.x, tank.transform.position.z + 1);
		Frames.Run (2.02f);
		Assert.InRange (level.mainCamera.GetComponent<herohealth> ().lifecount, 0.95f, 1.03f);
		// The static kill count is set directly. At 19 it shows as text with the buttons still up;
		// at 20 the controls hide and the success dialog follows within 2 s.
		CarController.KilledEnemyCount = 19;
		Frames.Run (0.1f);
		Assert.Equal ("19", level.Named ("KilledEnemies").GetComponent<TextMesh> ().text);
		Assert.True (level.Named ("allbuttons").activeSelf);
		CarController.KilledEnemyCount = 20;
		Frames.Run (0.1f);
		Assert.True (Level.Hidden (level.Named ("allbuttons"), level.Named ("alljoysticks"), level.Named ("pbtn")));
		Frames.Run (2f);
		Assert.True (level.Named ("successdialog").activeSelf);
	}

	[Fact]
	public void WhilePointingTheDestinationMarkersStayOn ()
	{
		Level level = new Level (6);
		level.Drive (1);
		MapMarker[] markers = { level.Named ("destinationpoint").GetComponent<MapMarker> (), level.Named ("destinationpoint3").GetComponent<MapMarker> () };
		// Both markers are forced off after entering on level 6. One frame must turn them back on,
		// with the icon of destinationpoint3 enabled.
		foreach (MapMarker marker in markers)
			marker.isActive = false;
		Frames.Run (0.04f);
		Assert.True (markers [0].isActive && markers [1].isActive && markers [1].icon.enabled);
		// Clearing HeroController.ispointing stops the markers being turned back on, and it also
		// leaves the static cleared for later tests.
		HeroController.ispointing = false;
		markers [0].isActive = false;
		Frames.Run (0.04f);
		Assert.False (markers [0].isActive);
	}

	[Fact]
	public void OnLevel16TheHelicopterTurnsTwoSpawnersOn ()
	{
		Level level = new Level (16);
		level.Drive (16);
		Assert.True (level.mainCamera.GetComponent<EnemySpawner> ().enabled && level.mainCamera.GetComponent<EnemySpawner4> ().enabled);
		Assert.False (level.mainCamera.GetComponent<EnemySpawner1> ().enabled || level.mainCamera.GetComponent<EnemySpawner2> ().enabled);
	}

	[Fact]
	public void AnObstacleAheadAsideOrBelowBlastsTheHelicopterAndFailsTheLevel ()
	{
		// Each ray gets a fresh level 15. A building at that offset makes exactly one blast copy
		// within a frame, then by 1.2 s later the failed dialog with the controls hidden.
		for (int i = 0; i < 4; i++) {
			Level level = new Level (15);
			GameObject heli = level.Drive (16);
			Level.Obstacle (heli, "tower", "building", rays [i, 0], rays [i, 1], rays [i, 2]);
			Frames.Run (0.04f);
			Assert.Single (GameObject.FindGameObjectsWithTag ("blast"));
			Frames.Run (1.2f);
			Assert.True (level.Named ("faileddialog").activeSelf && Level.Hidden (level.Named ("racecontrols"), level.Named ("allbuttons")));
		}
	}

	[Fact]
	public void TheTagsEachHelicopterRayLetsPassDoNotBlastIt ()
	{
		// The first three rays (ahead and to each side) are given the ahead tags; the ray below is
		// given the below tags.
		string[] ahead = { "ground", "heli", "Player", "destination" }, below = { "ground", "HeliCop", "destination" };
		Level level = new Level (15);
		GameObject heli = level.Drive (16);
		for (int ray = 0; ray < 4; ray++)
			foreach (string tag in ray < 3 ? ahead : below) {
				// One box at a time: each is destroyed after its frame, so a blast could only come
				// from that box's tag.
				GameObject thing = Level.Obstacle (heli, "thing", tag, rays [ray, 0], rays [ray, 1], rays [ray, 2]);
				Frames.Run (0.04f);
				Object.Destroy (thing);
			}
		Frames.Run (1.2f);
		Assert.Empty (GameObject.FindGameObjectsWithTag ("blast"));
		Assert.False (level.Named ("faileddialog").activeSelf);
	}

	[Fact]
	public void TheHelicoptersDestinationHandsBackToTheHeroOnLevel16AndCompletesLevel17 ()
	{
		Level level = new Level (16);
		GameObject heli = level.Drive (16), parked = level.Named ("newhelidummy");
		parked.SetActive (false);
		// newhelidummy is hidden and moved so its showing and the hero's spot can both be checked.
		// The hero lands at (73, 4, 72), an offset of (3, -1, 2) from it.
		parked.transform.position = new Vector3 (70, 5, 70);
		// A destination ahead is destroyed on touch and ends the flight with vehicletaken back to
		// 0.
		GameObject destination = Level.Obstacle (heli, "landing", "destination", 0, 0, 1.8f);
		Frames.Run (0.04f);
		Assert.True (destination == null && HeroController.vehicletaken == 0);
		Assert.Equal (new Vector3 (73, 4, 72), level.hero.transform.position);
		Assert.True (Level.Shown (parked, level.hero, level.Named ("alljoysticks"), level.Named ("personjoy"), level.Button (0), level.Button (3), level.Button (16), level.Named ("allbuttons")));
		Assert.True (Level.Hidden (heli, level.Named ("helijoy1"), level.Named ("helijoy2"), level.Button (9)));
		Assert.True (level.CameraFollows (level.hero));
		level = new Level (16);
		heli = level.Drive (16);
		// A destination below also sets the hero down and hides the helicopter sticks.
		destination = Level.Obstacle (heli, "landing", "destination", 0, -1, 0);
		Frames.Run (0.04f);
		Assert.True (destination == null && level.hero.activeSelf && level.Named ("personjoy").activeSelf);
		Assert.True (Level.Hidden (heli, level.Named ("helijoy1"), level.Named ("helijoy2")));
		level = new Level (17);
		heli = level.Drive (16);
		// On level 17 the same landing completes the level within 2.1 s.
		Level.Obstacle (heli, "landing", "destination", 0, -1, 0);
		Frames.Run (2.1f);
		Assert.True (level.Named ("successdialog").activeSelf && Level.Hidden (level.Named ("allbuttons"), level.Named ("pbtn")));
	}

	[Fact]
	public void GroundBelowTheHelicopterShowsTheGetOutButton ()
	{
		Level level = new Level (15);
		GameObject heli = level.Drive (16);
		// Ground 1 below, in reach of the lower ray, shows button 23 while helionground stays
		// false.
		GameObject ground = Level.Obstacle (heli, "field", "ground", 0, -1, 0);
		Frames.Run (0.04f);
		Assert.True (level.Button (23).activeSelf && !HeroController.helionground);
		// Moved 5 lower, out of reach, the button hides and helionground turns true. Moved back in
		// reach but tagged HeliCop, both end up off.
		ground.transform.position += Vector3.down * 5;
		Frames.Run (0.04f);
		Assert.True (!level.Button (23).activeSelf && HeroController.helionground);
		ground.transform.position += Vector3.up * 5;
		ground.tag = "HeliCop";
		Frames.Run (0.04f);
		Assert.True (!level.Button (23).activeSelf && !HeroController.helionground);
	}

	[Fact]
	public void HeliPersonLeavesTheHelicopterParkedAndSetsTheHeroDown ()
	{
		Level level = new Level (15);
		GameObject heli = level.Drive (16), dummy = level.Named ("helicopterdummy");
		heli.transform.position = new Vector3 (3, 1, 3);
		heli.transform.rotation = Quaternion.Euler (0, 45, 0);
		heli.SendMessage ("HeliPerson");
		// Unlike the PersonBtn test, these checks follow 0.12 s of frames. The parked copy takes
		// the helicopter's pose and the hero stands on its exit point.
		Frames.Run (0.12f);
		Assert.Equal (heli.transform.position, dummy.transform.position);
		Assert.Equal (heli.transform.rotation, dummy.transform.rotation);
		Assert.Equal (heli.transform.GetChild (0).position, level.hero.transform.position);
		Assert.True (Level.Shown (dummy, level.hero, level.Named ("personjoy"), level.Button (0), level.Button (3), level.Button (16)));
		Assert.True (Level.Hidden (heli, level.Button (23), level.Named ("helijoy1"), level.Named ("helijoy2"), level.Named ("destination")));
		Assert.True (level.CameraFollows (level.hero) && HeroController.vehicletaken == 0);
	}
}
