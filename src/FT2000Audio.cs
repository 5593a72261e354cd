/*
 * Switches one AudioSource between a start clip and a back clip, restarting playback from the
 * beginning.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class FT2000Audio : MonoBehaviour {

	public AudioClip start;
	public AudioClip back;
	private AudioSource audios;

	void Awake(){
		audios = GetComponent<AudioSource> ();
	}

	public void PlayStart(bool isStart){
		audios.Pause ();
		if (isStart) {
			audios.clip = start;
		} else {
			audios.clip = back;
		}
		audios.Play ();
	}

}
