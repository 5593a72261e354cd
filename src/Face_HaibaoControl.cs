/*
 * Drives a poster view that swaps a face texture through animator states, shows a fire effect for
 * a fixed time and plays a video that grows and fades in over the poster. ChangeAction stores the
 * texture index that ChangeFace later applies, so ChangeAction must run first. OpenMovie toggles
 * between playing and paused using isPlay. isPlay flips only when a scale tween completes or the
 * video finishes. OnEnable resets the view and OnDisable stops the video and unhooks the
 * listeners. A "IsFirstGame" key in PlayerPrefs keeps the tip visible until ChangeAction first
 * runs.
 */
using System.Collections;
using DG.Tweening;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.UI;

public class Face_HaibaoControl : MonoBehaviour
{
    private Animator ani;
    public MeshRenderer faceMesh;
    public MediaPlayer media;

    public string path;
    public Transform movie;
    public GameObject playBtn;
    public GameObject fire;
    public Button play;
    public Texture[] textures;
    public GameObject tip;
    public AudioClip bianlian;
    public AudioClip penhuo;
    public Button closeBtn;

    private AudioSource myAudio;
    /// <summary>
    /// The two colors differ only in alpha and are used to fade the video display in and out.
    /// </summary>
    private Color colorOpen, colorClose;
    private DisplayUGUI disPlay;
    private int texturesIndex;
    /// <summary>
    /// Last value written to the animator's "count" parameter by ChangeAction; it starts at 0.
    /// </summary>
    private int count;


    /// <summary>
    /// True while the movie is scaled up and playing.
    /// </summary>
    private bool isPlay = false;

    // Use this for initialization
    private void Awake()
    {
        colorOpen = new Color(1, 1, 1, 1);
        colorClose = new Color(1, 1, 1, 0);
        disPlay = media.GetComponent<DisplayUGUI>();
    }


    private void OnEnable()
    {
        closeBtn.onClick.AddListener(ResetHaibao);
        isPlay = false;
        movie.localScale = Vector3.one;
        disPlay.color = colorClose;
        fire.SetActive(false);
        playBtn.SetActive(true);
        media.CloseVideo();
        
        // The key is written only by ChangeAction, so the tip keeps appearing on every enable
        // until that first call.
        if (!PlayerPrefs.HasKey("IsFirstGame"))
        {
            tip.SetActive(true);
        }
    }

    private void Start()
    {
        ani = GetComponent<Animator>();
        myAudio = GetComponent<AudioSource>();
    }

    private void ResetHaibao()
    {
        gameObject.SetActive(false);
    }

    public void ChangeAction(int index)
    {
        // Random.Range with int bounds excludes the upper bound, so values are 1 to 4; the loop
        // retries until it differs from the previous one, e.g. count 3 yields 1, 2 or 4.
        while (true)
        {
            var value = Random.Range(1, 5);
            if (value != count)
            {
                ani.SetInteger("count", value);
                count = value;
                break;
            }
        }

        texturesIndex = index;
        // Later calls return here, after texturesIndex is already stored, so only the first call
        // ever hides the tip.
        if (PlayerPrefs.HasKey("IsFirstGame")) return;
        PlayerPrefs.SetString("IsFirstGame", "firstGame");
        tip.SetActive(false);
    }

    public void ChangeFace()
    {
        // texturesIndex comes from ChangeAction and must be within the textures array.
        faceMesh.material.mainTexture = textures[texturesIndex];
        myAudio.PlayOneShot(bianlian);
    }

    public void SetIdle()
    {
        ani.SetInteger("count", 0);
    }

    public void PenHuo()
    {
        ani.SetInteger("count", 5);
    }

    public void OpenFire()
    {
        fire.SetActive(true);
        // The coroutine hides the effect again 5 seconds later.
        StartCoroutine(CloseFire());
        myAudio.PlayOneShot(penhuo);
    }

    private IEnumerator CloseFire()
    {
        yield return new WaitForSeconds(5);
        fire.SetActive(false);
    }

    public void OpenMovie()
    {
        // The button stays disabled until the 1.5 second scale tween completes, which keeps a
        // second tap from starting a new tween and flipping isPlay early.
        play.enabled = false;
        if (!isPlay)
        {
            // Scaling multiplies the current scale by 1.4 and the reverse divides by 1.4, so a
            // scale of 1 goes to 1.4 and back to 1.
            movie.DOScale(1.4f * movie.localScale, 1.5f).SetAutoKill().OnComplete(() =>
            {
                isPlay = !isPlay;
                play.enabled = true;
            });

            playBtn.SetActive(false);
            // A paused video resumes where it stopped, without fading in again or reopening the
            // file.
            if (media.Control.IsPaused())
            {
                media.Play();
            }
            else
            {
                disPlay.DOColor(colorOpen, 1.5f).SetAutoKill();
                // Any video still playing is stopped and closed before the file at path is opened.
                if (media.Control.IsPlaying())
                {
                    media.Control.Stop();
                    media.CloseVideo();
                }

                if (!string.IsNullOrEmpty(path))
                {
                    media.OpenVideoFromFile(MediaPlayer.FileLocation.RelativeToStreamingAssetsFolder, path, false);
                    media.Control.Play();
                    // RemoveAllListeners on FinishedPlaying, or closing the poster, drops this
                    // listener again.
                    media.Events.AddListener(OnVideoEvent);
                }
            }
        }
        else
        {
            // The video is paused, not closed, so the next OpenMovie takes the IsPaused branch.
            media.Pause();
            movie.DOScale(movie.localScale / 1.4f, 1.5f).SetAutoKill().OnComplete(() =>
            {
                isPlay = !isPlay;
                play.enabled = true;
            });
            playBtn.SetActive(true);
        }
    }


    private void OnDisable()
    {
        media.Control.Stop();
        media.CloseVideo();
        media.Events.RemoveListener(OnVideoEvent);
        closeBtn.onClick.RemoveListener(ResetHaibao);
    }

    public void OnVideoEvent(MediaPlayer mp, MediaPlayerEvent.EventType et, ErrorCode errorCode)
    {
        if (et == MediaPlayerEvent.EventType.FinishedPlaying)
        {
            // Here the movie returns to its small size, so isPlay flips back. The play button is
            // not disabled during this tween.
            isPlay = !isPlay;
            media.CloseVideo();
            movie.DOScale(movie.localScale / 1.4f, 1.5f).SetAutoKill();
            disPlay.DOColor(colorClose, 1.5f).SetAutoKill();
            playBtn.SetActive(true);
            // This clears OnVideoEvent too, so OpenMovie must add it again on the next fresh play.
            media.Events.RemoveAllListeners();
        }
    }
}
