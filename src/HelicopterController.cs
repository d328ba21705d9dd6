/*
 * Checks the helicopter for crashes and landings each frame by casting four short rays from
 * raycube (front, left, right, down) and acting on the tag of whatever each ray touches. Touching
 * a collider with any tag not on the ray's allowed list spawns the blast and runs levelfailed.
 * Touching a destination-tagged object either moves the player out of the helicopter beside
 * newhelidummy (scene 16) or runs LevelComplete (scene 17). The down ray also sets
 * HeroController.helionground and shows or hides helicoptertopersonbtn. HeliPerson starts offdest,
 * which leaves helicopterdummy where the helicopter was and returns control to the player on foot.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HelicopterController : MonoBehaviour {

	public GameObject player;
	public GameObject raycube;

	Ray ray;
	Vector3 frontoffSets;
	Vector3 leftoffSets;
	Vector3 rightoffSets;
	Vector3 downoffSets;

	/// <summary>
	/// Each of these is filled by its own Raycast every frame and is read only inside the branch
	/// where that cast returned true.
	/// </summary>
	RaycastHit hit;
	RaycastHit lefthit;
	RaycastHit righthit;
	RaycastHit downhit;


	public GameObject blast;
	public GameObject helicopter;
	public GameObject helicopterdummy;
	/// <summary>
	/// Shown only while the down ray finds a ground-tagged collider within 1 unit.
	/// </summary>
	public GameObject helicoptertopersonbtn; 

	public GameObject helijoy1;
	public GameObject helijoy2;
	public GameObject personjoy;

	public GameObject destination;
	public GameObject pbtn;
	public GameObject racecontrols;
	public GameObject alljoysticks;
	public GameObject allbuttons;

	public GameObject map;
	public GameObject newhelidummy;


	void Start()
	{
		// Scene index 16 is the only scene where the two enemy spawners on the main camera are
		// switched on. HeroController.ishelicopterpicked must already be set when this component
		// starts.
		if(Application.loadedLevel == 16 && HeroController.ishelicopterpicked)
		{
			GameObject.FindWithTag ("MainCamera").GetComponent<EnemySpawner> ().enabled = true;
			GameObject.FindWithTag ("MainCamera").GetComponent<EnemySpawner4> ().enabled = true;
		}
	}



	void Update () {



		// The debug line is 5 units long because it uses the vector's length, but the hit test
		// reaches only 2 units, the last Raycast argument.
		Vector3 forward = raycube.transform.TransformDirection(Vector3.forward*5);
		Debug.DrawRay(raycube.transform.position+frontoffSets,forward,Color.red);

		if(Physics.Raycast(raycube.transform.position+frontoffSets,forward,out hit,2))
		{			

			// Any collider other than ground, heli, Player or destination counts as a crash. The
			// destination tag is excluded here so that the block below handles it.
			if(hit.collider.tag != "ground" && hit.collider.tag != "heli" && hit.collider.tag != "Player" && hit.collider.tag != "destination")
			{
				print (hit.collider.name + " FrontRay Hit With");
				Instantiate(blast, raycube.transform.position, raycube.transform.rotation);
				StartCoroutine(levelfailed());

			}
			if(hit.collider.tag == "destination") 
			{
				if(Application.loadedLevel == 16)
				{
					// Destroying the destination means later frames' rays no longer touch it, so
					// this hand-over runs once. The player is placed at newhelidummy plus (3, -1,
					// 2); the side and down rays use (1, -1, 2).
					Destroy(hit.collider.gameObject);
					newhelidummy.SetActive(true);
					HeroController.vehicletaken = 0;
					GameObject.FindWithTag("maincamera2").SendMessageUpwards("SetTar2");
					player.SetActive(true);
					player.transform.position = new Vector3(newhelidummy.transform.position.x + 3,newhelidummy.transform.position.y - 1,newhelidummy.transform.position.z+2);
					alljoysticks.SetActive(true);
					// Of the myjoysticks children, only child 0 stays visible. Children 0 to 3 and
					// 16 of mybtns are shown and child 9 is hidden. These indices follow the order
					// of children in the scene hierarchy, so reordering the children changes which
					// controls appear.
					GameObject.FindWithTag("myjoysticks").transform.GetChild (0).gameObject.SetActive(true);
					GameObject.FindWithTag("myjoysticks").transform.GetChild (1).gameObject.SetActive(false);
					GameObject.FindWithTag("myjoysticks").transform.GetChild (2).gameObject.SetActive(false);
					GameObject.FindWithTag("mybtns").transform.GetChild (0).gameObject.SetActive(true); 
					GameObject.FindWithTag("mybtns").transform.GetChild (1).gameObject.SetActive(true);
					GameObject.FindWithTag("mybtns").transform.GetChild (2).gameObject.SetActive(true);
					GameObject.FindWithTag("mybtns").transform.GetChild (3).gameObject.SetActive(true);
					GameObject.FindWithTag("mybtns").transform.GetChild (16).gameObject.SetActive(true);
					GameObject.FindWithTag("mybtns").transform.GetChild (9).gameObject.SetActive(false);
					allbuttons.SetActive(true);
					helicopter.SetActive(false);
				}
				if(Application.loadedLevel == 17) {
					// Started by name so it can be found by string.
					StartCoroutine("LevelComplete");
				}
			}

		}

		// The side rays are drawn and tested at 2 units, and they use the same tag rules as the
		// front ray.
		Vector3 left = raycube.transform.TransformDirection(Vector3.left*2);
		Debug.DrawRay(raycube.transform.position+leftoffSets,left,Color.red);
		if(Physics.Raycast(raycube.transform.position+leftoffSets,left,out lefthit,2))
		{			

			if(lefthit.collider.tag != "ground" && lefthit.collider.tag != "heli" && lefthit.collider.tag != "Player" && lefthit.collider.tag != "destination")
			{
				print (lefthit.collider.name + " LeftRay Hit With");
				Instantiate(blast, raycube.transform.position, raycube.transform.rotation);	
				StartCoroutine(levelfailed());
			}
			if(lefthit.collider.tag == "destination") 
			{
				if(Application.loadedLevel == 16)
				{
					Destroy(lefthit.collider.gameObject);
					newhelidummy.SetActive(true);
					HeroController.vehicletaken = 0;
					GameObject.FindWithTag("maincamera2").SendMessageUpwards("SetTar2");
					player.SetActive(true);
					player.transform.position = new Vector3(newhelidummy.transform.position.x + 1,newhelidummy.transform.position.y - 1,newhelidummy.transform.position.z+2);
					alljoysticks.SetActive(true);
					GameObject.FindWithTag("myjoysticks").transform.GetChild (0).gameObject.SetActive(true);
					GameObject.FindWithTag("myjoysticks").transform.GetChild (1).gameObject.SetActive(false);
					GameObject.FindWithTag("myjoysticks").transform.GetChild (2).gameObject.SetActive(false);
					GameObject.FindWithTag("mybtns").transform.GetChild (0).gameObject.SetActive(true); 
					GameObject.FindWithTag("mybtns").transform.GetChild (1).gameObject.SetActive(true);
					GameObject.FindWithTag("mybtns").transform.GetChild (2).gameObject.SetActive(true);
					GameObject.FindWithTag("mybtns").transform.GetChild (3).gameObject.SetActive(true);
					GameObject.FindWithTag("mybtns").transform.GetChild (16).gameObject.SetActive(true);
					GameObject.FindWithTag("mybtns").transform.GetChild (9).gameObject.SetActive(false);
					allbuttons.SetActive(true);
					helicopter.SetActive(false);
				}
				if(Application.loadedLevel == 17) {
					StartCoroutine("LevelComplete");
				}
			}

		}


		Vector3 right = raycube.transform.TransformDirection(Vector3.right*2);
		Debug.DrawRay(raycube.transform.position+rightoffSets,right,Color.red);
		if(Physics.Raycast(raycube.transform.position+rightoffSets,right,out righthit,2))
		{			

			if(righthit.collider.tag != "ground" && righthit.collider.tag != "heli" && righthit.collider.tag != "Player" && righthit.collider.tag != "destination")
				
			{
				print (righthit.collider.name + " RightRay Hit With");
				Instantiate(blast, raycube.transform.position, raycube.transform.rotation);
				StartCoroutine(levelfailed());
			}
			if(righthit.collider.tag == "destination") 
			{
				if(Application.loadedLevel == 16)
				{
					Destroy(righthit.collider.gameObject);
					newhelidummy.SetActive(true);
					HeroController.vehicletaken = 0;
					GameObject.FindWithTag("maincamera2").SendMessageUpwards("SetTar2");
					player.SetActive(true);
					player.transform.position = new Vector3(newhelidummy.transform.position.x + 1,newhelidummy.transform.position.y - 1,newhelidummy.transform.position.z+2);
					alljoysticks.SetActive(true);
					GameObject.FindWithTag("myjoysticks").transform.GetChild (0).gameObject.SetActive(true);
					GameObject.FindWithTag("myjoysticks").transform.GetChild (1).gameObject.SetActive(false);
					GameObject.FindWithTag("myjoysticks").transform.GetChild (2).gameObject.SetActive(false);
					GameObject.FindWithTag("mybtns").transform.GetChild (0).gameObject.SetActive(true); 
					GameObject.FindWithTag("mybtns").transform.GetChild (1).gameObject.SetActive(true);
					GameObject.FindWithTag("mybtns").transform.GetChild (2).gameObject.SetActive(true);
					GameObject.FindWithTag("mybtns").transform.GetChild (3).gameObject.SetActive(true);
					GameObject.FindWithTag("mybtns").transform.GetChild (16).gameObject.SetActive(true);
					GameObject.FindWithTag("mybtns").transform.GetChild (9).gameObject.SetActive(false);
					allbuttons.SetActive(true);
					helicopter.SetActive(false);
				}
				if(Application.loadedLevel == 17) {
					StartCoroutine("LevelComplete");
				}

			}
		}


		Vector3 down = raycube.transform.TransformDirection(Vector3.down*1);
		Debug.DrawRay(raycube.transform.position+downoffSets,down,Color.red);
		// The down ray reports only colliders within 1 unit below raycube.
		if(Physics.Raycast(raycube.transform.position+downoffSets,down,out downhit,1))
		{			

			// A ground collider sets helionground to false and shows the button. A HeliCop
			// collider sets the same flag but hides the button.
			if(downhit.collider.tag == "ground")
			{
				print ("hittingground");
				HeroController.helionground = false;
				helicoptertopersonbtn.SetActive(true);
			}
			else if(downhit.collider.tag == "HeliCop")
			{
				HeroController.helionground = false;
				helicoptertopersonbtn.SetActive(false);
			}
			else if(downhit.collider.tag == "destination")
			{
				if(Application.loadedLevel == 16)
				{
					Destroy(downhit.collider.gameObject);
					newhelidummy.SetActive(true);
					HeroController.vehicletaken = 0;
					GameObject.FindWithTag("maincamera2").SendMessageUpwards("SetTar2");
					player.SetActive(true);
					player.transform.position = new Vector3(newhelidummy.transform.position.x + 1,newhelidummy.transform.position.y - 1,newhelidummy.transform.position.z+2);
					alljoysticks.SetActive(true);
					GameObject.FindWithTag("myjoysticks").transform.GetChild (0).gameObject.SetActive(true);
					GameObject.FindWithTag("myjoysticks").transform.GetChild (1).gameObject.SetActive(false);
					GameObject.FindWithTag("myjoysticks").transform.GetChild (2).gameObject.SetActive(false);
					GameObject.FindWithTag("mybtns").transform.GetChild (0).gameObject.SetActive(true); 
					GameObject.FindWithTag("mybtns").transform.GetChild (1).gameObject.SetActive(true);
					GameObject.FindWithTag("mybtns").transform.GetChild (2).gameObject.SetActive(true);
					GameObject.FindWithTag("mybtns").transform.GetChild (3).gameObject.SetActive(true);
					GameObject.FindWithTag("mybtns").transform.GetChild (16).gameObject.SetActive(true);
					GameObject.FindWithTag("mybtns").transform.GetChild (9).gameObject.SetActive(false);
					allbuttons.SetActive(true);
					helicopter.SetActive(false);
				}
				if(Application.loadedLevel == 17) {
					StartCoroutine("LevelComplete");
				}
			}
			else
			{
				// Only ground, HeliCop and destination are spared here. Unlike the other rays, the
				// down ray therefore treats heli- and Player-tagged colliders as a crash.
				print (downhit.collider.name + " BackRay Hit With");
				Instantiate(blast, raycube.transform.position, raycube.transform.rotation);
				StartCoroutine(levelfailed());
			}

		}
		else
		{
			// With nothing within 1 unit below, the flag becomes true and the button is hidden.
			HeroController.helionground = true;
			helicoptertopersonbtn.SetActive(false);
		}

	}

	void HeliPerson() {
		// Starting the coroutine by its string name also lets it be stopped by that name.
		StartCoroutine("offdest");
	}


	/// <summary>
	/// Hides every control first so input stops during the explosion, then after one second shows
	/// the failed dialog and freezes time. Update stops at once, so the ray that keeps hitting the
	/// obstacle does not blast and fail again on each frame.
	/// </summary>
	IEnumerator levelfailed() {
		enabled = false;
		yield return new WaitForSeconds(0.1f);
		racecontrols.SetActive(false);
		pbtn.SetActive(false);
		alljoysticks.SetActive(false);
		// These lines switch off the Image components of map's first child and of three of its
		// descendants; the map object itself stays active.
		map.transform.GetChild(0).GetComponent<Image>().enabled = false;
		map.transform.GetChild(0).GetChild(0).GetComponent<Image>().enabled = false;
		map.transform.GetChild(0).GetChild(0).GetChild(1).GetComponent<Image>().enabled = false;
		map.transform.GetChild(0).GetChild(1).GetComponent<Image>().enabled = false;
		allbuttons.SetActive(false);
		// WaitForSeconds uses scaled time, so Time.timeScale is set to 0 only after both waits.
		// Freezing time any earlier would leave the coroutine waiting forever.
		yield return new WaitForSeconds(1);
		GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs> ().Dia_Failed();
		Time.timeScale = 0;
	}

	IEnumerator offdest() {
		// The short wait comes before anything else; then the on-foot setup is restored.
		yield return new WaitForSeconds (0.1f);
		HeroController.vehicletaken = 0;
		helicopterdummy.SetActive(true);
		// The helicopter's position and rotation are copied to helicopterdummy before the
		// helicopter is deactivated on the last line.
		helicopterdummy.transform.position = helicopter.transform.position;
		helicopterdummy.transform.rotation = helicopter.transform.rotation;
		GameObject.FindWithTag("maincamera2").SendMessageUpwards("SetTar2");
		player.SetActive (true);
		// The player's animator is reset to idle with isReact cleared before the player is placed
		// at this object's first child.
		player.GetComponent<Animator> ().Play ("idle");
		player.GetComponent<Animator> ().SetBool ("isReact", false);
		player.transform.position = transform.GetChild (0).transform.position;
		GameObject.FindWithTag ("mybtns").transform.GetChild (0).gameObject.SetActive (true); 
		GameObject.FindWithTag ("mybtns").transform.GetChild (1).gameObject.SetActive (true);
		GameObject.FindWithTag ("mybtns").transform.GetChild (2).gameObject.SetActive (true);
		GameObject.FindWithTag ("mybtns").transform.GetChild (3).gameObject.SetActive (true);
		GameObject.FindWithTag ("mybtns").transform.GetChild (16).gameObject.SetActive (true);
		helicoptertopersonbtn.SetActive(false);
		// Both helicopter joysticks are swapped for the on-foot joystick, and the destination is
		// hidden.
		helijoy1.SetActive(false);
		helijoy2.SetActive(false);
		personjoy.SetActive(true);
		destination.SetActive(false);
		helicopter.SetActive(false);
	}
		
	/// <summary>
	/// Update stops at once, so the ray that keeps hitting the destination starts this only once.
	/// </summary>
	IEnumerator LevelComplete() {
		enabled = false;
		yield return new WaitForSeconds(0.01f);
		allbuttons.SetActive (false);
		alljoysticks.SetActive (false);
		pbtn.SetActive (false);
		// The success dialog waits 2 s of scaled time. Time is frozen only afterwards, for the
		// same reason as in levelfailed.
		yield return new WaitForSeconds(2);
		GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs> ().Dia_Success();
		Time.timeScale = 0;

	}

}
