/*
 * Creates a new copy of obj at this object's position and rotation every time it is enabled.
 */
using UnityEngine;

public class InstantiateObject : MonoBehaviour {

    public GameObject obj;

	void OnEnable () {
		Instantiate (obj, transform.position, transform.rotation);
	}

	void Update (){
	}
}
