using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Called by name, for example from an animation event, to show the image.
/// </summary>
public class MovieEnd : MonoBehaviour {

	public Image image;
	// Use this for initialization
	void Start () {
	}

	void SetActive(){
		image.gameObject.SetActive (true);
	}

}
