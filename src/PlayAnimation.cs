using UnityEngine;

/// <summary>
/// Plays the default clip of the assigned Animation.
/// </summary>
public class PlayAnimation : MonoBehaviour {

	public Animation anim;
	// Use this for initialization
	public void Play () {
		anim.Play ();
	}
}
