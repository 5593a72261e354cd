/*
 * Deactivates its own object 1.3 seconds after every enable; OnEnable clears the timer so each
 * showing gets the full time.
 */
using UnityEngine;
public class SecUI : MonoBehaviour {

	float CancelTime;


	void OnEnable(){
		CancelTime = 0;
	}

	void Update(){
		CancelTime += Time.deltaTime;
		if (CancelTime > 1.3f) {
			CancelTime = 0;
			gameObject.SetActive (false);
		}
	}

}
