using UnityEngine;

/// <summary>
/// Moves its object along its waypoints in turn, looping, at speed, facing the way it goes: traffic
/// cars, walkers and the figures in the scripted scenes.
/// </summary>
public class CharterScript : MonoBehaviour {

	public Transform[] waypoints = new Transform[0];
	public float speed = 5;

	int point;

	void Update () {
		if (waypoints.Length == 0) {
			return;
		}
		Vector3 way = waypoints [point].position - transform.position;
		if (way.magnitude <= speed * Time.deltaTime) {
			transform.position = waypoints [point].position;
			point = (point + 1) % waypoints.Length;
		} else {
			transform.LookAt (waypoints [point].position);
			transform.position += way.normalized * speed * Time.deltaTime;
		}
	}
}
