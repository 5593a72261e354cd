using UnityEngine;
using UnityEngine.UI;

public class SetVersion : MonoBehaviour {
    public Text text;
	// Use this for initialization
	void Start () {
        // Shows Application.version, the same value the update check compares.
        text.text = "版本: " + Application.version;
	}	
}
