/*
 * Spins the object about its own Y axis at 2 degrees per second, starting again from identity each
 * time it is enabled.
 */
using UnityEngine;

public class FT2000AutoRotate : MonoBehaviour {

	void OnEnable () {
		transform.localRotation = Quaternion.identity;
	}
	
	void Update () {
		transform.Rotate (0, Time.deltaTime * 2, 0);
	}
}
