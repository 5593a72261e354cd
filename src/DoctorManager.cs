/*
 * Plays the AudioSource on this object with its current clip and settings when PlayAudio is
 * called.
 */
using UnityEngine;
using UnityEngine.UI;

public class DoctorManager : MonoBehaviour
{

    private void OnDisable()
    {
    }

    private void OnEnable()
    {
    }



    public void PlayAudio()
	{
		GetComponent<AudioSource>().Play();
	}


}
