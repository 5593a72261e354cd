/*
 * Component whose Awake and OnEnable bodies are empty, so attaching it has no effect.
 */
using UnityEngine;



public class MovieLoader : MonoBehaviour {

	void Awake(){
	}

	void OnEnable(){
	}
}
