/*
 * Runs the boxing controller and the three camera scripts through timed frames and checks what
 * they leave in the scene: which enemy slot each ray fills, button visibility, animations,
 * counters, recoloured parts, camera targets, distance, height and field of view. Each test builds
 * a fresh Level, moves objects, sets statics or sends messages, advances time with Frames.Run, and
 * then asserts. Boxer sets up the scene that the boxing tests share. The camera tests drive the
 * chase and orbit cameras through HeroController.carcount.
 */
using UnityEngine;
using Xunit;

/// <summary>Boxing (HeroAttackController) and the cameras.</summary>
public class BoxingAndCameraTests
{
	/// <summary>A boxing level: the boxer with its ray cube, and Enemy1 one step in front. The on-foot hero stands aside.</summary>
	static HeroAttackController Boxer (Level level)
	{
		// With the hero inactive, its colliders drop out of raycasts and contact checks, because
		// Physics only gathers colliders of objects that are active in the hierarchy.
		level.hero.SetActive (false);
		GameObject boxer = Level.Make ("boxer", null, -50, 0, 0, typeof (Animation), typeof (AudioSource));
		HeroAttackController attack = boxer.AddComponent<HeroAttackController> ();
		attack.raycube = Level.Make ("boxer raycube", boxer, 0, 1, 0);
		attack.Enemy1 = Level.Make ("Enemy1", null, -50, 0, 0.8f, typeof (Animation));
		attack.Enemy1.tag = "Enemy";
		Level.Box<BoxCollider> (attack.Enemy1, 0.6f, 2, 0.6f);
		// The CharacterController is a second collider, so the enemy counts in contact checks
		// without a Rigidbody. Physics only pairs colliders where one side has a Rigidbody or is a
		// CharacterController.
		attack.Enemy1.AddComponent<CharacterController> ();
		// These give the punch test one part to recolour per hit, reached by child index.
		for (int i = 0; i < 3; i++)
			Level.Make ("part " + i, attack.Enemy1, 0, 0, 0, typeof (Renderer));
		level.Fill (attack);
		// The camera is expected to follow this point while a punch plays.
		level.Named ("fightpoint").transform.position = new Vector3 (-50, 1, 3);
		return attack;
	}

	[Fact]
	public void TheBoxersRaysFindTheEnemyInFrontLeftAndRight ()
	{
		HeroAttackController boxer = Boxer (new Level (3));
		GameObject enemy = boxer.Enemy1;
		// Straight ahead at 0.8, then 0.8 to either side, then 3 ahead. The last place is expected
		// to leave every slot without this enemy.
		Vector3[] places = { new Vector3 (-50, 0, 0.8f), new Vector3 (-50.8f, 0, 0), new Vector3 (-49.2f, 0, 0), new Vector3 (-50, 0, 3) };
		for (int i = 0; i < 4; i++) {
			enemy.transform.position = places [i];
			Frames.Run (0.04f);
			Assert.Equal (i == 0, boxer.Enemy_1 == enemy);
			Assert.Equal (i == 1, boxer.Enemy_2 == enemy);
			Assert.Equal (i == 2, boxer.Enemy_3 == enemy);
		}
		enemy.transform.position = places [0];
		// The enemy stands where it was found before, so an empty slot shows that the tag, not
		// only the position, decides the slot.
		enemy.tag = "Untagged";
		Frames.Run (0.04f);
		Assert.True (boxer.Enemy_1 == null);
	}

	[Fact]
	public void ThreePunchesInReachRecolourKillAndDestroyTheEnemy ()
	{
		Level level = new Level (3);
		HeroAttackController boxer = Boxer (level);
		GameObject enemy = boxer.Enemy1;
		// Three units further off, the enemy is out of reach. The punch below is expected to count
		// no hit, and the buttons are back within 2.8 s.
		enemy.transform.position += Vector3.forward * 3;
		Frames.Run (0.04f);
		boxer.gameObject.SendMessage ("PunchBtnPress");
		Frames.Run (2.8f);
		Assert.Equal (0, HeroAttackController.EnemyCounter1);
		Assert.True (Level.Shown (boxer.PunchBtn, boxer.KickBtn));
		enemy.transform.position -= Vector3.forward * 3;
		for (int hit = 1; hit <= 3; hit++) {
			Frames.Run (0.04f);
			boxer.gameObject.SendMessage ("PunchBtnPress");
			Assert.True (Level.Hidden (boxer.PunchBtn, boxer.KickBtn) && boxer.GetComponent<Animation> ().IsPlaying ("punch"));
			// Over the three hits this gives 2, 3 and then 0.
			Assert.Equal ((hit + 1) % 4, boxer.PunchCounter);
			// 1.54 s into the punch, the camera is on the fight point and the enemy plays hit. 1.2
			// s later the buttons show again and the camera is back on the hero.
			Frames.Run (1.54f);
			Assert.True (level.CameraFollows (level.Named ("fightpoint")) && enemy.GetComponent<Animation> ().IsPlaying ("hit"));
			Frames.Run (1.2f);
			Assert.True (Level.Shown (boxer.PunchBtn, boxer.KickBtn) && level.CameraFollows (level.hero));
			// Hit n recolours child n-1 and leaves the later children untouched, so the colour
			// walks the parts in order.
			Assert.Same (boxer.theNewMaterial, enemy.transform.GetChild (hit - 1).GetComponent<Renderer> ().material);
			Assert.True (hit == 3 || enemy.transform.GetChild (hit).GetComponent<Renderer> ().material == null);
		}
		Assert.Equal ("Killed", enemy.tag);
		Assert.True (enemy.GetComponent<Animation> ().IsPlaying ("death"));
		// With both colliders off, the dead enemy drops out of raycasts and contact checks.
		Assert.False (enemy.GetComponent<BoxCollider> ().enabled || enemy.GetComponent<CharacterController> ().enabled);
		Frames.Run (4.1f);
		Assert.True (enemy == null);
	}

	[Fact]
	public void AKickLocksTheButtonsForASecondAndNeverCountsAHit ()
	{
		HeroAttackController boxer = Boxer (new Level (3));
		Frames.Run (0.04f);
		boxer.gameObject.SendMessage ("KickBtnPress");
		Assert.True (Level.Hidden (boxer.PunchBtn, boxer.KickBtn) && boxer.GetComponent<Animation> ().IsPlaying ("kick"));
		// Enemy1 stands in front within reach, yet after the second kick KickCounter is back to 0
		// and no hit is counted.
		Assert.Equal (1, boxer.KickCounter);
		Frames.Run (1.02f);
		Assert.True (Level.Shown (boxer.PunchBtn, boxer.KickBtn));
		boxer.gameObject.SendMessage ("KickBtnPress");
		Frames.Run (2.8f);
		Assert.Equal (0, boxer.KickCounter);
		Assert.Equal (0, HeroAttackController.EnemyCounter1);
	}

	[Fact]
	public void TheOrbitCameraTargetsTheVehicleOfCarcountAndKeepsItOtherwise ()
	{
		Level level = new Level (3);
		RCCCameraOrbit orbit = Level.Make ("orbit camera").AddComponent<RCCCameraOrbit> ();
		level.Fill (orbit);
		Frames.Run (0.04f);
		// Each carcount from 1 to 15 retargets the orbit camera within one step, to the vehicle
		// named at that index of Level.vehicleFields.
		for (int n = 1; n <= 15; n++) {
			HeroController.carcount = n;
			Frames.Run (Frames.Step);
			Assert.Same (level.Named (Level.vehicleFields [n]).transform, orbit.target);
		}
		// With 16 the target is expected to stay on policecar4.
		HeroController.carcount = 16;
		Frames.Run (Frames.Step);
		Assert.Same (level.Named ("policecar4").transform, orbit.target);
	}

	[Fact]
	public void TheChaseCameraFollowsTheCarAndAnswersItsSpeedSlipAndReversing ()
	{
		Level level = new Level (3);
		GameObject camera = level.Named ("carcamera"), car = level.Named ("ambulance");
		RCCCarCamera chase = camera.GetComponent<RCCCarCamera> ();
		// The body is not kinematic, so Physics.Step also moves the car by its velocity each
		// frame. At 50 units a second, the car covers 200 units over the next 4 s run.
		Rigidbody body = car.AddComponent<Rigidbody> ();
		car.transform.position = new Vector3 (0, 0, 50);
		camera.SetActive (true);
		Frames.Run (0.04f);
		HeroController.carcount = 13;
		Frames.Run (4f);
		// The camera settles 8 behind the car, which stands at z 50, and 3.5 above it.
		Assert.Equal (42, camera.transform.position.z, 1);
		Assert.Equal (3.5f, camera.transform.position.y, 1);
		Assert.Equal (chase.minimumFOV, camera.GetComponent<Camera> ().fieldOfView, 3);
		body.velocity = new Vector3 (50, 0, 0);
		Frames.Run (4f);
		Assert.Equal (chase.maximumFOV, camera.GetComponent<Camera> ().fieldOfView, 3);
		// With sideways velocity, the camera is expected to widen to maximumFOV and roll to
		// maximumTilt.
		Assert.Equal (chase.maximumTilt, camera.transform.eulerAngles.z, 1);
		body.velocity = new Vector3 (0, 0, -5);
		Frames.Run (4f);
		// When the car backs along -z, the camera ends more than 7 ahead of it on z.
		Assert.True (camera.transform.position.z > car.transform.position.z + 7);
		level.Named ("hummercar").AddComponent<Rigidbody> ();
		HeroController.carcount = 3;
		Frames.Run (0.04f);
		Assert.Equal (6.8f, chase.distance);
		// With policecar4 cleared and carcount 15, the camera is expected to stay exactly where it
		// was.
		chase.policecar4 = null;
		HeroController.carcount = 15;
		Vector3 still = camera.transform.position;
		Frames.Run (0.5f);
		Assert.Equal (still, camera.transform.position);
	}

	[Fact]
	public void TheCameraConfigPushesItsValuesToTheMainCameraWhenEnabled ()
	{
		Level level = new Level (3);
		RCCCarCamera chase = level.mainCamera.AddComponent<RCCCarCamera> ();
		RCCCarCameraConfig config = Level.Make ("config").AddComponent<RCCCarCameraConfig> ();
		config.distance = 12;
		config.height = 4;
		Frames.Run (0.04f);
		Assert.Equal (12, chase.distance);
		Assert.Equal (4, chase.height);
		config.enabled = false;
		config.distance = 20;
		// With the camera untagged, re-enabling the config leaves the old distance of 12. The 20
		// is not pushed.
		level.mainCamera.tag = "Untagged";
		config.enabled = true;
		Assert.Equal (12, chase.distance);
		level.mainCamera.tag = "MainCamera";
		Object.Destroy (chase);
		Frames.Run (0.04f);
		// Once the camera script is destroyed, re-enabling the config must not add a new one.
		config.enabled = false;
		config.enabled = true;
		Assert.Null (level.mainCamera.GetComponent<RCCCarCamera> ());
	}

	[Fact]
	public void TheOnFootCameraFollowsWhatEachMessageNames ()
	{
		Level level = new Level (3);
		string[] messages = { "SetTar", "HeliView", "Destiantion1Cam", "Destiantion2Cam", "SetTar2" };
		string[] targets = { "fightpoint", "helicopter", "destinationview1", "destinationview2", "player" };
		Frames.Run (0.04f);
		for (int i = 0; i < 5; i++) {
			GameObject target = level.Named (targets [i]);
			// Each target gets its own place and heading, so following a stale target would fail
			// CameraFollows.
			target.transform.position = new Vector3 (10 * i, 1, 5);
			target.transform.rotation = Quaternion.Euler (0, 30 * i, 0);
			level.camera2.SendMessageUpwards (messages [i]);
			Frames.Run (0.04f);
			Assert.True (level.CameraFollows (target));
		}
	}
}
