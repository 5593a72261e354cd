using UnityEngine;

public class LookAtCamera : MonoBehaviour {

    public Camera cameraMain;
	// Use this for initialization
	void Start () {
		// Sort order 3 draws this renderer over renderers with a lower order.
		if (GetComponent<Renderer> ()) {
			GetComponent<Renderer> ().sortingOrder = 3;
		}

	}
	
	// Update is called once per frame
	void Update () {
        // Falls back to Camera.main when no camera is assigned.
        if (cameraMain != null)
        {
            transform.LookAt(cameraMain.transform);
        }
        else
        {
            transform.LookAt(Camera.main.transform);
        }
	}
}
