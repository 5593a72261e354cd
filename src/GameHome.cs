/*
 * Sets DinoGameManager's state to Win when a collider whose GameObject is named "Player" enters
 * this trigger.
 */
using UnityEngine;

public class GameHome : MonoBehaviour {

	void OnTriggerEnter(Collider collider){
        if (collider.name == "Player")
        {
            DinoGameManager.instance.dinoState = DinoState.Win;
            Debug.Log("win");
        }
	}

    

}
