/*
 * Copies the inspector-set text into the TextMesh on this object when it starts.
 */
using UnityEngine;

public class SetFT2000Text : MonoBehaviour {

	private TextMesh textMesh;
	public string text = "白垩纪 山东•诸城";
	// Use this for initialization
	void Start () {
		textMesh = GetComponent<TextMesh> ();
		textMesh.text = text;
	}
}
