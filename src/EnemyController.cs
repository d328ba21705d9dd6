using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// One enemy: chases the hero (while he drives, the vehicle tagged "CPlayer"), attacks within its
/// agent's stoppingDistance, and dies once when enemylifecount falls to 0, counting one kill.
/// </summary>
public class EnemyController : MonoBehaviour {

	public int enemylifecount;
	public GameObject bloodparticles;

	Animator animator;
	NavMeshAgent agent;
	bool dead;

	void Start () {
		animator = GetComponent<Animator> ();
		agent = GetComponent<NavMeshAgent> ();
	}

	void Update () {
		if (dead) {
			return;
		}
		if (enemylifecount <= 0) {
			dead = true;
			animator.Play ("death");
			tag = "Killed";
			agent.enabled = false;
			GetComponent<Collider> ().enabled = false;
			HeroController.KilledEnemyCount++;
			CarController.KilledEnemyCount++;
			Destroy (gameObject, 3);
			return;
		}
		GameObject target = GameObject.FindWithTag ("Player");
		if (!target) {
			target = GameObject.FindWithTag ("CPlayer");
		}
		if (!target) {
			return;
		}
		agent.destination = target.transform.position;
		if (Vector3.Distance (transform.position, target.transform.position) <= agent.stoppingDistance) {
			transform.LookAt (target.transform.position);
			if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("attack")) {
				animator.Play ("attack");
			}
		} else if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("run")) {
			animator.Play ("run");
		}
	}
}
