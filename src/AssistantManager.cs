/*
 * Each time it is enabled, hides the movie, resets the prompt text and plays the entry clip, and
 * the voice object is shown only while that audio plays.
 */
using UnityEngine;
using UnityEngine.UI;
using SR = cn.sharerec;

public class AssistantManager : MonoBehaviour {

    public GameObject movie;
    public Text text_keyword;
    public AudioClip enter_clip;

    public GameObject voice;
    AudioSource aus;

    public SR.ShareREC rec;

    void Awake()
    {
        aus = GetComponent<AudioSource>();
    }

    void OnEnable()
    {
        movie.SetActive(false);
        text_keyword.text = "请按住说话";
        aus.clip = enter_clip;

        aus.Play();

        // ShareREC mic recording stays off while this is enabled and is turned back on in
        // OnDisable.
        rec.RecordAudioFromMic = false;
    }

    void OnDisable()
    {
        rec.RecordAudioFromMic = true;
    }

	// Update is called once per frame
	void Update () {
        voice.SetActive(aus.isPlaying);
    }
}
