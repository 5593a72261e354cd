using UnityEngine;
public class RotateSelf : MonoBehaviour {
    public float speed = 1;
	   

	// Update is called once per frame
	void Update () {
	    // Spins around local Y at speed degrees per second.
	    transform.Rotate(Vector3.up*Time.deltaTime*speed);
	}
}
