using UnityEngine;
using System.Collections;

/// <summary>
/// The hero's damage, on the object tagged "MainCamera". Enemy attacks add to lifecount; when it
/// first reaches 50, lifeEnd is raised and, 2 s later, the failed dialog shows and time freezes.
/// </summary>
public class herohealth : MonoBehaviour {

	public float lifecount;
	public static bool lifeEnd;

	void Start () {
		lifecount = 0;
		lifeEnd = false;
	}

	void Update () {
		if (lifecount >= 50 && lifeEnd == false) {
			lifeEnd = true;
			StartCoroutine ("herodead");
		}
	}

	IEnumerator herodead () {
		yield return new WaitForSeconds (2);
		GetComponent<GameDialogs> ().Dia_Failed ();
		Time.timeScale = 0;
	}
}
