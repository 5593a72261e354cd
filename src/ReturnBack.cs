/*
 * Once Return is called, Update turns trs toward the world origin, easing its rotation by 2 ×
 * deltaTime per frame, and moves it forward at 50 units per second. It stops when its x or z
 * coordinate lies within 0.2 of zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReturnBack : MonoBehaviour {

	public Transform trs;

	private bool returning;
	private float angle;

	void Start () {
		
	}
	
	void Update () {
		if (returning) {
			trs.rotation = Quaternion.Slerp (trs.rotation, Quaternion.LookRotation (Vector3.zero - trs.transform.position), 2f * Time.deltaTime);
			trs.Translate (Vector3.forward * Time.deltaTime * 50f);
			if ((trs.transform.position.z <= 0.2 && trs.transform.position.z >= -0.2)
				|| (trs.transform.position.x <= 0.2 && trs.transform.position.x >= -0.2)) {
				returning = false;
			}
		}
	}

	/// <summary>
	/// Only sets returning; the computed angle is stored but not used by Update.
	/// </summary>
	public void Return(){
		angle = Vector3.Angle (new Vector3 (0, 0, 0) - trs.transform.position, trs.transform.forward);
		returning = true;
	}
}
