using UnityEngine;

public class SetTransform : MonoBehaviour {

	public Transform target;
	
	// Update is called once per frame
	void Update () {
		// Follows the target on the ground plane with y fixed at 0.
		transform.position = new Vector3 (target.position.x, 0, target.position.z);
	}
}
