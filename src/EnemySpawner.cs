using UnityEngine;

/// <summary>
/// While enabled, puts a copy of the enemy prefab at the spawn points in turn: one at once, then
/// one every spawntime seconds.
/// </summary>
public class EnemySpawner : MonoBehaviour {

	public GameObject enemy;
	public Transform[] spawnpoints;
	public float spawntime = 3;

	int next;
	float timer;

	void Update () {
		timer -= Time.deltaTime;
		if (timer <= 0) {
			timer = spawntime;
			Transform point = spawnpoints [next];
			next = (next + 1) % spawnpoints.Length;
			Instantiate (enemy, point.position, point.rotation);
		}
	}
}
