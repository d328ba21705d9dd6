using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps this object's minimap icon shown while isActive and the object is active, hidden otherwise.
/// </summary>
public class MapMarker : MonoBehaviour {

	public bool isActive;
	public Image icon;

	void Update () {
		icon.enabled = isActive;
	}

	void OnDisable () {
		icon.enabled = false;
	}
}
