/*
 * A single shared source for one-shot clips, created the first time Instance is read: it builds an
 * "AudioMain" object, whose Awake adds the AudioSource that Play uses.
 */
using UnityEngine;

public class AudioPlayOneShot : MonoBehaviour {
    static AudioPlayOneShot _instance;
    
    AudioSource audioSource;
    public static AudioPlayOneShot Instance
    { get {
            // Unity's null test also treats a destroyed instance as missing, so one is rebuilt.
            if (!_instance)
            {
                GameObject go = new GameObject("AudioMain");
                  _instance = go.AddComponent<AudioPlayOneShot>();
            }
	        return _instance;
        }
    }


    void Awake()
    {

        audioSource = gameObject.AddComponent <AudioSource>();
    }


    public  void Play(AudioClip audioClip)
    {        
        audioSource.PlayOneShot(audioClip);
    }
}
