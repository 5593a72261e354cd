/*
 * Plays audioClip through the shared AudioPlayOneShot source whenever the Button on the same
 * object is clicked; Start adds the listener once.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ButtonAudioPlay : MonoBehaviour {
    public AudioClip audioClip;
    Button button;

    void Awake()
    {
        button = GetComponent<Button>();
    }
    void Start()
    {
        button.onClick.AddListener(PlayAudio);
    }

    void PlayAudio()
    {
        
        AudioPlayOneShot.Instance.Play(audioClip);
    }
}
