/*
 * Plays either of two inspector clips on this object's AudioSource, replacing whatever clip was
 * set, and fires the Animator's eat trigger.
 */
using UnityEngine;

public class BaoLongHaiBao : MonoBehaviour
{
    public AudioClip haibao;
    public AudioClip eat;
    private Animator ant;
	private AudioSource audios;

	void Awake()
	{
		audios = GetComponent<AudioSource>();
		ant = GetComponent<Animator>();
	}

	void Start()
	{
	}

	public void Eat()
	{
		ant.SetTrigger("eat");
	}

	public void PlayAudioHaiBao()
	{
		audios.Pause();
		audios.clip = haibao;
        audios.Play();
	}

	public void PlayAudioEat()
	{    
		audios.Pause();
		audios.clip = eat;
        audios.Play ();
    }
}
