using UnityEngine;

/// <summary>
/// On the hero's drawn gun and on each tank. When isBulletFired is up it is lowered and a ray is
/// shot forward; an Enemy hit loses one enemylifecount, with its blood shown for 1 s.
/// </summary>
public class fireController : MonoBehaviour {

	public static bool isBulletFired;
	public float range = 100;

	RaycastHit hit;

	void Update () {
		if (isBulletFired) {
			isBulletFired = false;
			if (Physics.Raycast (transform.position, transform.forward, out hit, range) && hit.collider.tag == "Enemy") {
				EnemyController enemy = hit.collider.GetComponent<EnemyController> ();
				enemy.enemylifecount--;
				GameObject blood = (GameObject)Instantiate (enemy.bloodparticles, hit.point, hit.transform.rotation);
				Destroy (blood, 1);
			}
		}
	}
}
