using UnityEngine;

/// <summary>
/// The drawn gun's aim: while enabled, the LineRenderer beside it runs from the gun forward to the
/// first collider in range, or to the full range.
/// </summary>
public class TargetDefiner : MonoBehaviour {

	public float range = 100;

	RaycastHit hit;

	void Update () {
		LineRenderer line = GetComponent<LineRenderer> ();
		line.SetPosition (0, transform.position);
		if (Physics.Raycast (transform.position, transform.forward, out hit, range)) {
			line.SetPosition (1, hit.point);
		} else {
			line.SetPosition (1, transform.position + transform.forward * range);
		}
	}
}
