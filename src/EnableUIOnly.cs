/*
 * Shows UI_Obecjt while this object is active and hides it when inactive, when one is assigned.
 */
using UnityEngine;

public class EnableUIOnly : MonoBehaviour {

    public GameObject UI_Obecjt; 
	
	void OnEnable () {
        if(UI_Obecjt){
            UI_Obecjt.SetActive (true);
        }
        
    }

    void OnDisable(){
        if (UI_Obecjt) {
            UI_Obecjt.SetActive (false);
        }
    }

}
