using UnityEngine;

/// <summary>
/// Spins a wheel about its own x axis while enabled.
/// </summary>
public class tyrerotate : MonoBehaviour {

	public float speed = 360;

	void Update () {
		transform.Rotate (speed * Time.deltaTime, 0, 0);
	}
}
