/*
 * Resets flame, smoke and the animator's fire flag each time the object is enabled. TheStart turns
 * all three on and plays the audio source.
 */
using UnityEngine;

public class Space_TuTuLe : MonoBehaviour {
    public GameObject smoke;
    public GameObject fire;
    public GameObject fasheButton;
    public Animator aim;
    public AudioSource audios;
    void OnEnable()
    {
        fire.SetActive(false);
        smoke.SetActive(false);
        aim.SetBool("fire", false);
    }
    public void TheStart()
    {
        fire.SetActive(true);
        smoke.SetActive(true);
        aim.SetBool("fire", true);
        audios.Play();
    }
}
