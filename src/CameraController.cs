using UnityEngine;

/// <summary>
/// The on-foot camera, on the object tagged "maincamera2": follows one target from behind and
/// above. SetTar2 and HeliView follow the hero and the helicopter, SetTar the fight close-up
/// point, Destiantion1Cam and Destiantion2Cam the two destination view points.
/// </summary>
public class CameraController : MonoBehaviour {

	public Transform hero, helicopter, fightpoint, destinationview1, destinationview2;
	public float distance = 6;
	public float height = 3;

	Transform target;

	void Start () {
		target = hero;
	}

	void LateUpdate () {
		transform.position = target.position - target.forward * distance + Vector3.up * height;
		transform.LookAt (target.position);
	}

	void SetTar () {
		target = fightpoint;
	}

	void SetTar2 () {
		target = hero;
	}

	void HeliView () {
		target = helicopter;
	}

	void Destiantion1Cam () {
		target = destinationview1;
	}

	void Destiantion2Cam () {
		target = destinationview2;
	}
}
