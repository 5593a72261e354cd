/*
 * Mirrors this object's active state onto UI_Obecjt, if set, and reports this object to ARManager
 * as the current tracking object on every enable.
 */
using UnityEngine;

public class EnableUI : MonoBehaviour {
	public GameObject UI_Obecjt; 

	void OnEnable () {
		if(UI_Obecjt){
			UI_Obecjt.SetActive (true);
		}
		ARManager.instance.SetNowTrackingObecjt (gameObject);
	}

	void OnDisable(){
		if (UI_Obecjt) {
			UI_Obecjt.SetActive (false);
		}
	}

}
