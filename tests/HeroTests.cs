using UnityEngine;
using Xunit;

public class HeroTests
{
	[Fact]
	public void WalkingIntoTheLevel3GunTurnsTheSpawnerOnAndShowsTheGunButton ()
	{
		Level level = new Level (3);
		GameObject gun = level.Named ("gundestination");
		Frames.Run (0.1f);
		level.hero.transform.position = gun.transform.position + new Vector3 (0, 0, -0.5f);
		Frames.Run (0.1f);
		Assert.False (gun.activeSelf);
		Assert.True (level.Named ("gunleft").activeSelf);
		Assert.True (level.Button (16).activeSelf);
		Assert.True (level.mainCamera.GetComponent<EnemySpawner> ().enabled);
		Assert.Single (GameObject.FindGameObjectsWithTag ("Enemy"));
	}
}
