/*
 * Exercises the on-foot hero through messages, positions and timed runs on fresh Levels. It checks
 * vehicle entry, melee and gun fights, health and death, kill and cash targets, and what each
 * level shows or hides. Many checks read static fields of HeroController and CarController. These
 * keep their values across Levels unless a level start clears them, as the first test checks, so
 * tests set them just before a Level starts or a frame runs. Tests call Level.Face on a dummy
 * before the probe is expected to name that dummy's vehicle.
 */
using UnityEngine;
using Xunit;

/// <summary>The hero on foot: HeroController's jobs and the rules they rest on.</summary>
public class HeroTests
{
	[Fact]
	public void LevelStartResetsTheStaticsAndLevel11PlaysTheIntroAfterLevel9 ()
	{
		// Every static that the level start should clear is first set to a non-zero or true value,
		// so the sum and the or below pass only if each one was reset.
		HeroController.KilledEnemyCount = 9;
		HeroController.TotalCash = 500;
		HeroController.carcount = 3;
		HeroController.istankpicked = HeroController.ishelicopterpicked = true;
		CarController.level9 = true;
		Level level = new Level (11);
		GameObject runner = level.Named ("secondplayerdummy"), car = level.Named ("dummycarnew");
		runner.AddComponent<Animator> ();
		// Both scripts start disabled, so any later enabling comes from the level.
		runner.AddComponent<CharterScript> ().enabled = false;
		car.AddComponent<CharterScript> ().enabled = false;
		// At 0.9 s the runner's script is still off. By 1.1 s it is on and the runner plays run.
		Frames.Run (0.9f);
		Assert.Equal (0, HeroController.KilledEnemyCount + HeroController.TotalCash + HeroController.carcount);
		Assert.False (HeroController.istankpicked || HeroController.ishelicopterpicked || CarController.level9);
		Assert.False (runner.GetComponent<CharterScript> ().enabled);
		Frames.Run (0.2f);
		Assert.True (runner.GetComponent<CharterScript> ().enabled);
		Assert.True (runner.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("run"));
		// The runner is gone by 4.6 s, when the car's script is on. The car is gone by 11.6 s.
		Frames.Run (3.5f);
		Assert.False (runner.activeSelf);
		Assert.True (car.GetComponent<CharterScript> ().enabled);
		Frames.Run (7f);
		Assert.False (car.activeSelf);
	}

	[Fact]
	public void TheProbeNamesTheVehicleInReachAndShowsItsEnterButton ()
	{
		Level level = new Level (3);
		GameObject redcar = level.Vehicle (1), dummy = level.Named ("redcardummy");
		// The dummy is turned 90 degrees, so matching rotations cannot come from two identity
		// rotations.
		dummy.transform.rotation = Quaternion.Euler (0, 90, 0);
		level.Face (dummy);
		Frames.Run (0.1f);
		Assert.Equal (1, HeroController.carcount);
		Assert.False (dummy.GetComponent<CharterScript> ().enabled);
		Assert.Equal (dummy.transform.position, redcar.transform.position);
		Assert.Equal (dummy.transform.rotation, redcar.transform.rotation);
		Assert.True (level.Button (4).activeSelf);
		// Turning the hero away takes the vehicle out of the probe. The dummy's traffic script
		// comes back on and button 4 hides.
		level.hero.transform.rotation = Quaternion.Euler (0, 180, 0);
		Frames.Run (0.1f);
		Assert.False (level.Button (4).activeSelf);
		Assert.True (dummy.GetComponent<CharterScript> ().enabled);
		// The helicopter dummy goes with carcount 16 and its own button, helibtn.
		level.Vehicle (16);
		level.Face (level.Named ("helicopterdummy"));
		Frames.Run (0.1f);
		Assert.Equal (16, HeroController.carcount);
		Assert.True (level.Named ("helibtn").activeSelf);
	}

	[Fact]
	public void CarButtonTakesTheHeroIntoTheCarHeFaces ()
	{
		Level level = new Level (5);
		GameObject car = level.Vehicle (4), dummy = level.Named ("yellowcardummy");
		level.Face (dummy);
		Frames.Run (0.1f);
		// CarButton acts at once, without a further frame, and vehicletaken records the vehicle
		// index, 4 here.
		level.hero.SendMessage ("CarButton");
		Assert.True (Level.Shown (car, level.Named ("carcamera"), level.Named ("carcontrols"), level.Button (8)));
		Assert.True (Level.Hidden (dummy, level.hero, level.Named ("joysticks"), level.Button (0), level.Button (3), level.Button (4), level.Button (16)));
		Assert.Equal (4, HeroController.vehicletaken);
	}

	[Fact]
	public void CarButtonOnAMissionCarShowsTheNextDestinationAndSwapsLater ()
	{
		Level level = new Level (6);
		GameObject car = level.Vehicle (5), dummy = level.Named ("whitecardummy");
		GameObject[] points = { level.Named ("destinationpoint"), level.Named ("destinationpoint2"), level.Named ("destinationpoint3") };
		// All three points start hidden, so any point shown below is the one picked by
		// destinationcount.
		foreach (GameObject point in points)
			point.SetActive (false);
		dummy.GetComponent<MapMarker> ().isActive = true;
		level.Face (dummy);
		Frames.Run (0.1f);
		// Both statics are set after the probe's run, so the button press alone decides them.
		HeroController.ispointing = false;
		CarController.destinationcount = 1;
		level.hero.SendMessage ("CarButton");
		Assert.False (dummy.GetComponent<MapMarker> ().isActive);
		// With destinationcount 1 the second point shows. The dummy and the hero stay visible
		// until the swap 0.12 s later.
		Assert.True (Level.Shown (points [1], dummy, level.hero, level.Button (9)));
		Assert.True (Level.Hidden (points [0], points [2], car));
		Frames.Run (0.12f);
		Assert.True (Level.Hidden (dummy, level.hero) && car.activeSelf && HeroController.ispointing);
	}

	[Fact]
	public void AMissionLevelPlayedAfterAnotherStartsAtItsFirstDestination ()
	{
		Level level = new Level (4);
		// Driving vehicle 1 into an object named destination 3 on level 4 sets destinationcount to
		// 3.
		Level.Obstacle (level.Drive (1), "destination 3", "destination", 0, 0, 0);
		Frames.Run (0.04f);
		Assert.Equal (3, CarController.destinationcount);
		// destinationcount is static and still reads 3 here. Even so, entering vehicle 5 on level
		// 6 turns the first destination point back on.
		level = new Level (6);
		level.Named ("destinationpoint").SetActive (false);
		level.Drive (5);
		Assert.True (level.Named ("destinationpoint").activeSelf);
	}

	[Fact]
	public void HeliCopterPickTakesTheHeroIntoTheHelicopter ()
	{
		Level level = new Level (15);
		GameObject heli = level.Vehicle (16), dummy = level.Named ("helicopterdummy");
		level.Named ("destinationpoint").SetActive (false);
		dummy.GetComponent<MapMarker> ().isActive = true;
		level.Face (dummy);
		Frames.Run (0.1f);
		// HeliCopterPick sets the flag and shows the destination at once but leaves the dummy
		// showing. The swap to the helicopter follows by 0.12 s.
		level.hero.SendMessage ("HeliCopterPick");
		Assert.True (HeroController.ishelicopterpicked && level.Named ("destinationpoint").activeSelf);
		Assert.False (dummy.GetComponent<MapMarker> ().isActive);
		Assert.True (dummy.activeSelf);
		Frames.Run (0.12f);
		Assert.True (Level.Shown (heli, level.Named ("helijoy1"), level.Named ("helijoy2")));
		Assert.True (Level.Hidden (dummy, level.hero, level.Named ("joysticks"), level.Named ("helibtn")));
		// vehicletaken reads 14 for the helicopter, not the 16 passed to Vehicle.
		Assert.Equal (14, HeroController.vehicletaken);
		Assert.True (level.CameraFollows (heli));
	}

	[Fact]
	public void MeleeTurnsOnOneLimbAndEachHitTakesALifePointUntilTheEnemyDiesOnce ()
	{
		Level level = new Level (3);
		GameObject enemy = level.Enemy (0, 1);
		Frames.Run (0.1f);
		// punchBtn enables only the right punch collider. Its overlap with the enemy in the next
		// frame takes one life point and leaves one blood object.
		level.hero.SendMessage ("punchBtn");
		Assert.True (level.Named ("rightpunch").GetComponent<Collider> ().enabled);
		Assert.False (level.Named ("leftpunch").GetComponent<Collider> ().enabled || level.Named ("rightkick").GetComponent<Collider> ().enabled || level.Named ("leftkick").GetComponent<Collider> ().enabled);
		Frames.Run (0.04f);
		Assert.Equal (2, enemy.GetComponent<EnemyController> ().enemylifecount);
		Assert.Single (GameObject.FindGameObjectsWithTag ("enemyblood"));
		// A kick and a second punch take the two remaining points. The third hit tags the enemy
		// Killed and plays death.
		level.hero.SendMessage ("kickBtn");
		Frames.Run (0.04f);
		level.hero.SendMessage ("punchBtn2");
		Frames.Run (0.1f);
		Assert.Equal ("Killed", enemy.tag);
		Assert.True (enemy.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("death"));
		// This kick lands on a dead enemy and must not count. After 3 s the enemy is destroyed and
		// each kill counter reads 1.
		level.hero.SendMessage ("kickBtn2");
		Frames.Run (3f);
		Assert.True (enemy == null);
		Assert.Equal (1, HeroController.KilledEnemyCount);
		Assert.Equal (1, CarController.KilledEnemyCount);
	}

	[Fact]
	public void HitsOnTheGunManAndOnThingsCountOnlyInAnActionState ()
	{
		Level level = new Level (3);
		GameObject gunMan = Level.Make ("Gun Man", null, 0, 0, 1, typeof (Animator), typeof (AudioSource));
		Level.Box<BoxCollider> (gunMan, 0.6f, 2, 0.6f);
		// The crate stands next to the gun man and carries a Rigidbody, so a hit shows as velocity
		// along +z.
		GameObject thing = Level.Make ("crate", null, 0.2f, 0, 0.9f, typeof (Rigidbody));
		thing.tag = "things";
		Level.Box<BoxCollider> (thing, 0.4f, 0.4f, 0.4f);
		level.heroController.gunmanlife = 1;
		level.Named ("gundestination").SetActive (false);
		Frames.Run (0.1f);
		// A limb collider enabled by hand, outside an action, must neither hurt the gun man nor
		// push the crate.
		level.Named ("leftkick").GetComponent<Collider> ().enabled = true;
		Frames.Run (0.1f);
		Assert.Equal (1, level.heroController.gunmanlife);
		Assert.Equal (0, thing.GetComponent<Rigidbody> ().velocity.z);
		// A real kick with gunmanlife 1 destroys the gun man, leaves one deadgunman, brings
		// gundestination back and pushes the crate.
		level.hero.SendMessage ("kickBtn");
		Frames.Run (0.1f);
		Assert.True (gunMan == null);
		Assert.Single (GameObject.FindGameObjectsWithTag ("deadgunman"));
		Assert.True (level.Named ("gundestination").activeSelf);
		Assert.True (thing.GetComponent<Rigidbody> ().velocity.z > 0);
	}

	[Fact]
	public void AnAttackingEnemyInReachWearsTheHeroDownUntilHeDies ()
	{
		Level level = new Level (3);
		level.Enemy (0, 1);
		// herohealth sits on the main camera. Its lifecount counts damage upward.
		herohealth health = level.mainCamera.GetComponent<herohealth> ();
		// About 2 points in 2.02 s, roughly 1 a second. The level 8 test expects half that.
		Frames.Run (2.02f);
		Assert.InRange (health.lifecount, 1.9f, 2.05f);
		// From 49.99, one more 0.1 s of damage ends the hero's life.
		health.lifecount = 49.99f;
		Frames.Run (0.1f);
		Assert.True (herohealth.lifeEnd);
		Assert.Equal ("playerdead", level.hero.tag);
		Assert.True (level.hero.GetComponent<Animator> ().GetBool ("isDead"));
		Assert.False (level.hero.GetComponent<CharacterController> ().enabled || level.hero.GetComponent<CapsuleCollider> ().enabled);
		Frames.Run (2f);
		// Two seconds after death the failed dialog shows and time stops.
		Assert.True (level.Named ("faileddialog").activeSelf);
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void TheDamageRateIsHalvedOnLevel8 ()
	{
		Level level = new Level (8);
		level.Enemy (0, 1);
		Frames.Run (2.02f);
		Assert.InRange (level.mainCamera.GetComponent<herohealth> ().lifecount, 0.95f, 1.03f);
	}

	[Fact]
	public void TheKillTargetCompletesLevel3 ()
	{
		Level level = new Level (3);
		Frames.Run (0.1f);
		// Six is level 3's kill target. Within a frame the controls hide and KilledEnemies reads
		// 6, and 2 s later the success dialog shows with time stopped.
		HeroController.KilledEnemyCount = 6;
		Frames.Run (0.1f);
		Assert.True (Level.Hidden (level.Named ("btns"), level.Named ("joysticks"), level.Named ("pasuebtn"), level.Named ("successdialog")));
		Assert.Equal ("6", level.Named ("KilledEnemies").GetComponent<TextMesh> ().text);
		Frames.Run (2f);
		Assert.True (level.Named ("successdialog").activeSelf);
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void TheKillTargetsByLevel ()
	{
		// Rows of level and kill target. One kill short leaves btns showing, and reaching the
		// target hides them.
		int[,] targets = { { 4, 12 }, { 5, 15 }, { 6, 20 }, { 7, 30 }, { 8, 25 }, { 12, 20 }, { 13, 25 }, { 14, 25 }, { 15, 30 }, { 16, 30 } };
		for (int i = 0; i < targets.GetLength (0); i++) {
			Level level = new Level (targets [i, 0]);
			HeroController.KilledEnemyCount = targets [i, 1] - 1;
			Frames.Run (0.1f);
			Assert.True (level.Named ("btns").activeSelf);
			HeroController.KilledEnemyCount = targets [i, 1];
			Frames.Run (0.1f);
			Assert.False (level.Named ("btns").activeSelf);
		}
	}

	[Fact]
	public void Levels11And17SwapTheirDummiesAtTheirKillTargets ()
	{
		Level level = new Level (11);
		// The completion dummy starts hidden, so its showing comes from the level. At level 11's
		// target of 25, the red car dummy is swapped for it within 2.1 s, with no success dialog.
		level.Named ("dummyredcarlvlcomplete").SetActive (false);
		Frames.Run (0.1f);
		HeroController.KilledEnemyCount = 25;
		Frames.Run (2.1f);
		Assert.True (Level.Hidden (level.Named ("dummyredcar"), level.Named ("successdialog")));
		Assert.True (level.Named ("dummyredcarlvlcomplete").activeSelf && level.Named ("btns").activeSelf);
		level = new Level (17);
		level.Named ("helicopterdummy").SetActive (false);
		Frames.Run (0.1f);
		// At level 17's target of 40, newhelicopterdummy hides and helicopterdummy shows within
		// 0.1 s.
		HeroController.KilledEnemyCount = 40;
		Frames.Run (0.1f);
		Assert.False (level.Named ("newhelicopterdummy").activeSelf);
		Assert.True (level.Named ("helicopterdummy").activeSelf);
	}

	[Fact]
	public void TheGunIsDrawnAimedFiredAndPutAway ()
	{
		Level level = new Level (3);
		GameObject enemy = level.Enemy (0.3f, 5);
		// Physics.Step moves each enabled agent every frame, so disabling it keeps the enemy in
		// place for the aim line and the shot.
		enemy.GetComponent<UnityEngine.AI.NavMeshAgent> ().enabled = false;
		GameObject gun = level.Named ("gunpick"), holstered = level.Named ("gunleft");
		Frames.Run (0.1f);
		// GunPick sets gunwalk at once and draws the gun in timed steps. By 0.12 s the on-foot
		// buttons and the pickup hide, by 0.62 s the gun shows without aiming, and by 1.82 s the
		// aim line, target finder and fire buttons are on.
		level.hero.SendMessage ("GunPick");
		Assert.True (HeroController.gunwalk);
		Frames.Run (0.12f);
		Assert.True (Level.Hidden (level.Button (0), level.Button (3), level.Button (16), gun));
		Frames.Run (0.5f);
		Assert.True (gun.activeSelf && !holstered.activeSelf && !gun.GetComponent<TargetDefiner> ().enabled);
		Frames.Run (1.2f);
		Assert.True (gun.GetComponent<LineRenderer> ().enabled && gun.GetComponent<TargetDefiner> ().enabled);
		Assert.True (Level.Shown (level.Button (17), level.Button (18)));
		Assert.Equal (4.7f, gun.GetComponent<LineRenderer> ().GetPosition (1).z, 3);
		level.hero.SendMessage ("B_Fire");
		Frames.Run (0.04f);
		// One shot takes one life point, as a melee hit does.
		Assert.Equal (2, enemy.GetComponent<EnemyController> ().enemylifecount);
		// GunLeft clears gunwalk at once, turns aiming off within a frame, and restores the
		// holstered gun and buttons within a second.
		level.hero.SendMessage ("GunLeft");
		Assert.False (HeroController.gunwalk);
		Frames.Run (0.04f);
		Assert.False (gun.GetComponent<LineRenderer> ().enabled || gun.GetComponent<TargetDefiner> ().enabled);
		Frames.Run (1f);
		Assert.True (Level.Shown (holstered, level.Button (0), level.Button (3), level.Button (16)));
		Assert.True (Level.Hidden (gun, level.Button (17), level.Button (18)));
	}

	[Fact]
	public void WalkingIntoTheLevel3GunTurnsTheSpawnerOnAndShowsTheGunButton ()
	{
		Level level = new Level (3);
		GameObject gun = level.Named ("gundestination");
		Frames.Run (0.1f);
		// Standing on the level 3 gun hides it, shows the holstered gun and button 16, and turns
		// on the main camera's EnemySpawner, which has one enemy out within 0.1 s.
		level.hero.transform.position = gun.transform.position;
		Frames.Run (0.1f);
		Assert.False (gun.activeSelf);
		Assert.True (level.Named ("gunleft").activeSelf);
		Assert.True (level.Button (16).activeSelf);
		Assert.True (level.mainCamera.GetComponent<EnemySpawner> ().enabled);
		Assert.Single (GameObject.FindGameObjectsWithTag ("Enemy"));
	}

	[Fact]
	public void OnLevel8CashBuysTheGunAndRedCar2CompletesTheLevel ()
	{
		Level level = new Level (8);
		GameObject gun = level.Named ("gundestination"), message = level.Named ("notenoughcash");
		GameObject cash = Level.Make ("Cash", null, 20, 0, 0, typeof (AudioSource));
		cash.tag = "Cash";
		Level.Box<BoxCollider> (cash, 0.5f, 0.5f, 0.5f);
		Frames.Run (0.1f);
		// With 900 the gun cannot be bought. The message shows for under a second and the gun
		// stays.
		HeroController.TotalCash = 900;
		level.hero.transform.position = gun.transform.position;
		Frames.Run (0.1f);
		Assert.Equal ("You don't have enough cash to buy the gun.", message.GetComponent<TextMesh> ().text);
		Assert.True (message.activeSelf && gun.activeSelf);
		Frames.Run (1f);
		Assert.False (message.activeSelf);
		// The pickup destroys the cash and adds 100, taking 900 to the 1000 that CashEarned shows.
		level.hero.transform.position = cash.transform.position;
		Frames.Run (0.1f);
		Assert.True (cash == null);
		Assert.Equal ("1000", level.Named ("CashEarned").GetComponent<TextMesh> ().text);
		level.hero.transform.position = gun.transform.position;
		// With 1000 the purchase goes through, TotalCash ends at 0, and level 8's EnemySpawner1
		// turns on.
		Frames.Run (0.1f);
		Assert.True (gun == null && level.heroController.isgunpicked);
		Assert.True (Level.Shown (level.Named ("gunleft"), level.Button (16)));
		Assert.Equal (0, HeroController.TotalCash);
		Assert.True (level.mainCamera.GetComponent<EnemySpawner1> ().enabled);
		// Walking into an object named Red Car (2) completes level 8 within 2.1 s.
		GameObject lastCar = Level.Make ("Red Car (2)", null, -30, 0, 0);
		Level.Box<BoxCollider> (lastCar, 2, 1.5f, 4);
		level.hero.transform.position = lastCar.transform.position;
		Frames.Run (2.1f);
		Assert.True (level.Named ("successdialog").activeSelf);
	}

	[Fact]
	public void OnFootOnLevel4TheDestinationMarkersGoOff ()
	{
		Level level = new Level (4);
		level.Vehicle (1);
		level.Face (level.Named ("redcardummy"));
		Frames.Run (0.1f);
		level.hero.SendMessage ("CarButton");
		Frames.Run (0.1f);
		MapMarker marker = level.Named ("destinationpoint2").GetComponent<MapMarker> ();
		Assert.True (marker.isActive);
		// PersonBtn takes the hero out of the red car. The markers go inactive at once, and the
		// point objects stay until 0.1 s later, when all three hide.
		level.Named ("redcar").SendMessage ("PersonBtn");
		Frames.Run (0.04f);
		Assert.False (marker.isActive || level.Named ("destinationpoint").GetComponent<MapMarker> ().isActive);
		Assert.True (marker.gameObject.activeSelf);
		Frames.Run (0.1f);
		Assert.True (Level.Hidden (level.Named ("destinationpoint"), marker.gameObject, level.Named ("destinationpoint3")));
	}

	[Fact]
	public void TheProbeLeavesTheTrafficScriptOfMissionCarsAndPoliceCars3And4 ()
	{
		Level level = new Level (7);
		int[] cars = { 5, 6, 14 };
		string[] dummies = { "whitecardummy", "redracercardummy", "policecar3dummy" };
		for (int i = 0; i < 3; i++) {
			level.Vehicle (cars [i]);
			GameObject dummy = level.Named (dummies [i]);
			// The two mission cars' dummies start with their traffic script on and police car 3's
			// starts with it off. The probe must leave each as it was while still naming the car
			// and showing button 4.
			dummy.GetComponent<CharterScript> ().enabled = i < 2;
			level.Face (dummy);
			Frames.Run (0.1f);
			Assert.Equal (cars [i], HeroController.carcount);
			Assert.Equal (i < 2, dummy.GetComponent<CharterScript> ().enabled);
			Assert.True (level.Button (4).activeSelf);
		}
	}

	[Fact]
	public void EnteringAVehicleSetsTheGunPropsByLevel ()
	{
		// level, vehicle, gun bought, then whether the holstered and the drawn gun show afterwards
		int[,] cases = { { 3, 1, 0, 1, 0 }, { 5, 1, 0, 0, 0 }, { 8, 1, 1, 1, 0 }, { 8, 1, 0, 0, 1 }, { 14, 14, 0, 0, 1 } };
		// From the rows: level 3 keeps only the holstered gun, level 5 neither gun, level 8 the
		// holstered gun if bought and the drawn gun if not, and level 14 in police car 3 the drawn
		// gun.
		for (int i = 0; i < cases.GetLength (0); i++) {
			Level level = new Level (cases [i, 0]);
			int car = cases [i, 1];
			level.Vehicle (car);
			level.heroController.isgunpicked = cases [i, 2] == 1;
			// gunpick is forced on, so a hidden result comes from entering the vehicle.
			level.Named ("gunpick").SetActive (true);
			level.Face (level.Named (car == 14 ? "policecar3dummy" : "redcardummy"));
			Frames.Run (0.1f);
			level.hero.SendMessage ("CarButton");
			Assert.Equal (cases [i, 3] == 1, level.Named ("gunleft").activeSelf);
			Assert.Equal (cases [i, 4] == 1, level.Named ("gunpick").activeSelf);
		}
	}
}
