/*
 * On each left click, casts a ray from the main camera through the cursor and, if the first
 * collider hit has this object's name, passes this part's Title and object to
 * FT2000Manager.GetValue.
 */
using UnityEngine;

public class PointTextContent : MonoBehaviour {
	public FT2000Manager ftManager;
	public Title tt;
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit)) {
				if (hit.collider.name == gameObject.name) {
					ftManager.GetValue (tt, gameObject);
				}
			}
		}
	}
}
