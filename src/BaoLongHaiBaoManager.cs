/*
 * Switches a dinosaur panel between the 3D model and an AVPro video. Enabling shows the model and
 * the eat controls and clears every child toggle. Play hides them, starts a voice clip and opens
 * the video that shares the same name. A PlayerPrefs key records the first play, and once it
 * exists the first-use tip stays hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RenderHeads.Media.AVProVideo;

public class BaoLongHaiBaoManager : MonoBehaviour
{
    public MediaPlayer mediaPlayer;

    public GameObject baolong;
    public GameObject buttonEat;

 
    public GameObject imgRight;

    public Transform toggleParent;

    public GameObject clickTip;
    private AudioSource audios;

    private void Awake()
    {
        audios = GetComponent<AudioSource>();

    }

    private void OnEnable()
    {
        baolong.SetActive(true);
        mediaPlayer.gameObject.SetActive(false);
        buttonEat.SetActive(true);
        imgRight.SetActive(true);


        // Toggles are cleared on both enable and disable so none stays selected from an earlier
        // visit; each child must carry a Toggle.
        for (int i = 0; i < toggleParent.childCount; i++)
        {
            toggleParent.GetChild(i).GetComponent<Toggle>().isOn = false;
        }

    }

    private void OnDisable()
    {
        for (int i = 0; i < toggleParent.childCount; i++)
        {
            toggleParent.GetChild(i).GetComponent<Toggle>().isOn = false;
        }

    }
    void Start()
    {
        mediaPlayer.gameObject.SetActive(false);
        if (PlayerPrefs.HasKey("clickTip_DinoHaiBao"))
            clickTip.SetActive(false);
        else
            StartCoroutine(showTip());
    }

    IEnumerator showTip()
    {
        // The first-use tip appears after 18 s, unless a video has been played by then.
        yield return new WaitForSeconds(18);

        if (!PlayerPrefs.HasKey("clickTip_DinoHaiBao"))
            clickTip.SetActive(true);
    }

    public void Play(string name)
    {
        // A coroutine cannot start on an inactive object, so calls made while it is hidden are
        // ignored.
        if (gameObject.activeSelf)
        {
            StartCoroutine(IEPlay(name));
        }
    }

    IEnumerator IEPlay(string name)
    {
        if (!PlayerPrefs.HasKey("clickTip_DinoHaiBao"))
        {
            clickTip.SetActive(false);
            PlayerPrefs.SetString("clickTip_DinoHaiBao", "true");

        }
        baolong.SetActive(false);
        buttonEat.SetActive(false);

        imgRight.SetActive(false);
        // A freshly activated player gets 0.1 s before it is used.
        if (!mediaPlayer.gameObject.activeSelf)
        {
            mediaPlayer.gameObject.SetActive(true);
            yield return new WaitForSeconds(.1f);
        }

        yield return new WaitForEndOfFrame();
        // Any video still playing is stopped and closed before the next one opens.
        if (mediaPlayer.Control.IsPlaying())
        {
            mediaPlayer.Control.Stop();
            mediaPlayer.CloseVideo();
        }

        audios.Pause();
        audios.Stop();
        // The name picks both assets, e.g. "X" loads Resources Audios/Assistant/Voices/X and the
        // streaming asset Movies/Dinosaurs/Assistant/X.mp4; the final true makes the video start
        // on its own.
        audios.clip = Resources.Load<AudioClip>("Audios/Assistant/Voices/" + name);
        audios.Play();

        string path = "Movies/Dinosaurs/Assistant/" + name + ".mp4";
        mediaPlayer.OpenVideoFromFile(MediaPlayer.FileLocation.RelativeToStreamingAssetsFolder, path, true);
    }
}
