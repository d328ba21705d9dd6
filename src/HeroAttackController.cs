/*
 * Runs the on-foot hero's punches and kicks against one tracked enemy, Enemy1. Each frame, three
 * 1-unit rays from raycube store any Enemy-tagged collider in front, left and right in Enemy_1,
 * Enemy_2 and Enemy_3. A press hides both buttons, plays the animation and sound, and starts a
 * coroutine that shows the buttons again. Punching scores a hit only when Enemy1 is one of the ray
 * targets. Each hit raises EnemyCounter1, and Update restyles and finally kills Enemy1 based on
 * that count.
 */
using UnityEngine;
using System.Collections;

public class HeroAttackController : MonoBehaviour {

	RaycastHit hit;
	RaycastHit lefthit;
	RaycastHit righthit;
	Vector3 frontoffSets;
	Vector3 leftoffSets;
	Vector3 rightoffSets;
	Ray ray;

	public GameObject raycube;
	public GameObject Enemy_1;
	public GameObject Enemy_2;
	public GameObject Enemy_3;

	public GameObject PunchBtn;
	public GameObject KickBtn;
	public int PunchCounter;
	public int KickCounter;
	public GameObject Enemy1;

	public AudioClip hitsound;
	public AudioClip hitsound3;

	public Material theNewMaterial;
	/// <summary>
	/// Being static, this counter is shared by every instance; Start resets it to 0.
	/// </summary>
	public static int EnemyCounter1 =0;

	void Start () {
		PunchCounter = 0;
		KickCounter = 0;
		EnemyCounter1 = 0;
	}

	void Update () {

		if (EnemyCounter1 == 1) {
			Enemy1.transform.GetChild (0).gameObject.GetComponent<Renderer> ().material = theNewMaterial;
		}
		if (EnemyCounter1 == 2) {
			Enemy1.transform.GetChild (1).gameObject.GetComponent<Renderer> ().material = theNewMaterial;
		}
		if (EnemyCounter1 == 3) {
			EnemyCounter1 = 5;
			// The third hit jumps the count to 5, so this kill block runs only once. Enemy1 is
			// retagged Killed, so the rays stop listing it, and it is destroyed 4 s later.
			Enemy1.transform.GetChild (2).gameObject.GetComponent<Renderer> ().material = theNewMaterial;
			Enemy1.GetComponent<BoxCollider> ().enabled = false;
			Enemy1.GetComponent<CharacterController> ().enabled = false;
			Enemy1.tag = "Killed";
			Enemy1.transform.GetComponent<Animation> ().CrossFade ("death");
			Destroy (Enemy1, 4f);
		}

		Vector3 forward = raycube.transform.TransformDirection(Vector3.forward*1);
		Debug.DrawRay(raycube.transform.position+frontoffSets,forward,Color.red);

		// Each target is cleared whenever its ray misses or hits a collider without the Enemy tag,
		// so it names only an enemy touched this frame.
		if(Physics.Raycast(raycube.transform.position+frontoffSets,forward,out hit,1)){
			if(hit.collider.tag == "Enemy") {
				Enemy_1 = hit.collider.gameObject;
			} else {
				Enemy_1 = null;
			}
		} else {
			Enemy_1 = null;
		}



		Vector3 left = raycube.transform.TransformDirection(Vector3.left*1);
		Debug.DrawRay(raycube.transform.position+leftoffSets,left,Color.red);
		if(Physics.Raycast(raycube.transform.position+leftoffSets,left,out lefthit,1)){			
			if(lefthit.collider.tag == "Enemy") {
				Enemy_2 = lefthit.collider.gameObject;
			} else {
				Enemy_2 = null;
			}
		} else {
			Enemy_2 = null;
		}
			

		Vector3 right = raycube.transform.TransformDirection(Vector3.right*1);
		Debug.DrawRay(raycube.transform.position+rightoffSets,right,Color.red);
		if(Physics.Raycast(raycube.transform.position+rightoffSets,right,out righthit,1)){
			if(righthit.collider.tag == "Enemy") {
				Enemy_3 = righthit.collider.gameObject;
			} else {
				Enemy_3 = null;
			}
		} else {
			Enemy_3 = null;
		}
	}




	void PunchBtnPress() {
		if (PunchCounter == 0) {
			PunchBtn.SetActive (false);
			KickBtn.SetActive (false);
		}
		if (PunchCounter == 1) {
			PunchBtn.SetActive (false);
			KickBtn.SetActive (false);
		}
		if (PunchCounter == 2) {
			PunchBtn.SetActive (false);
			KickBtn.SetActive (false);
		}
		if (PunchCounter == 3) {
			PunchBtn.SetActive (false);
			KickBtn.SetActive (false);
		}
		// The counter cycles 0 to 3: at 3 it becomes 4 and is reset to 0. Every value hides both
		// buttons until Punching shows them again.
		PunchCounter++;
		if (PunchCounter >= 4) {
			PunchCounter = 0;
		}
		transform.GetComponent<Animation>().CrossFade ("punch");
		GetComponent<AudioSource>().clip = hitsound;
		GetComponent<AudioSource> ().PlayOneShot (hitsound);
		StartCoroutine ("Punching");
	}

	void KickBtnPress() {
		if (KickCounter == 0) {
			PunchBtn.SetActive (false);
			KickBtn.SetActive (false);
		}
		if (KickCounter == 1) {
			PunchBtn.SetActive (false);
			KickBtn.SetActive (false);
		}
		// The counter alternates between 0 and 1.
		KickCounter++;
		if (KickCounter >= 2) {
			KickCounter = 0;
		}
		transform.GetComponent<Animation>().CrossFade ("kick");
		GetComponent<AudioSource>().clip = hitsound;
		GetComponent<AudioSource> ().PlayOneShot (hitsound);
		StartCoroutine ("Kicking");
	}


	IEnumerator Punching() {
		yield return new WaitForSeconds(0.01f);
		// A destroyed Enemy1 tests as false, so after the kill a punch only brings the buttons
		// back. Targets are checked 0.01 s after the press, and the hit is counted 2.7 s later.
		if (Enemy1) {
			if (Enemy_1 == Enemy1 || Enemy_2 == Enemy1 || Enemy_3 == Enemy1) {
				yield return new WaitForSeconds (1.5f);
				GameObject.FindWithTag("maincamera2").SendMessageUpwards("SetTar");
				transform.LookAt (Enemy1.transform.position);
				Enemy1.GetComponent<Animation> ().CrossFade ("hit");

				yield return new WaitForSeconds (1.2f);
				Enemy1.GetComponent<Animation> ().CrossFade ("idle");
				GetComponent<AudioSource> ().clip = hitsound3;
				GetComponent<AudioSource> ().PlayOneShot (hitsound3);
				GameObject.FindWithTag("maincamera2").SendMessageUpwards("SetTar2");
				EnemyCounter1++;
			}
		}

		PunchBtn.SetActive (true);
		KickBtn.SetActive (true);
	}

	IEnumerator Kicking() {
		// Kicks never change EnemyCounter1.
		yield return new WaitForSeconds(1);
		PunchBtn.SetActive (true);
		KickBtn.SetActive (true);
	}


}
