using UnityEngine;

/// <summary>
/// Public QuitUI is meant to be bound to a UI Button's OnClick event.
/// </summary>
public class ExitUI : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void QuitUI()
	{
		// Ignored in the Unity Editor; only quits a built player.
		Application.Quit();
	}
}
