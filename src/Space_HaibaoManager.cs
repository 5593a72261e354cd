/*
 * Drives a solar-system scene in two modes. Until the animator's layer-0 state has played through,
 * Update only watches it; mouse clicks on the ten named bodies toggle each body's zoom through its
 * Space_HaibaoStarEvent. BtnDown switches to the down mode: it reparents the bodies under one
 * shared parent, tweens them to fixed slots, starts a video, and sets isDown so clicks instead
 * pick up to two bodies into centreStar. ReSetTaiyangxi undoes all of this from the local
 * transforms captured in Start, so Start must have run before either call.
 */
using RenderHeads.Media.AVProVideo;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Space_HaibaoManager : MonoBehaviour
{

    public Image imageL, imageR;
    public Text textStarInfoL, textStarInfoR;
    public Image title;
    public Text titleInfo;
    public MediaPlayer mediaPlayer;
    public Transform[] starTransform;
    public Transform[] stars;
    //做上下落时星体的父物体
    public Transform[] starsParent;
    public SetTimeScale timeScale;
    public Animator ant;
    public GameObject movie, replayBtn, btnDown;
    public Button closeBtn;
    public GameObject taiyangxi;
    //下落时候的父、
    public Transform star;
    public AudioSource myAudio;
    public GameObject bg;

    bool isComplate;
    public bool isDown;
    AnimatorStateInfo info;
    float myTime;
    [HideInInspector]
    public List<Space_HaibaoCentreStar> centreStar;

    /// <summary>
    /// Start fills these with each body's local position, Euler angles and scale. They are sized
    /// for 10, so stars may hold at most 10 entries, and starsParent and starTransform must line up
    /// with stars index for index.
    /// </summary>
    Vector3[] starsStartPosition = new Vector3[10], starsStartRotation = new Vector3[10], starsStartScale = new Vector3[10];
    public static Space_HaibaoManager instance;


    void Awake()
    {
        // Static handle read by Space_HaibaoReSet; each Awake replaces it with the newest manager.
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        bg.SetActive(false);
        movie.SetActive(false);
        //记录行星初始位置
        for (int i = 0; i < stars.Length; i++)
        {
            starsStartPosition[i] = stars[i].localPosition;
            starsStartRotation[i] = stars[i].localEulerAngles;
            starsStartScale[i] = stars[i].localScale;
        }

    }

    private void OnEnable()
    {
        closeBtn.enabled = true;
    }


    void Update()
    {
        // isComplate gates the watch. Once the layer-0 state reaches normalizedTime 1, the
        // animator is switched off and time scale 1 restored, until ReSetTaiyangxi clears the
        // flag.
        if (!isComplate)
        {
            if (ant.gameObject.activeInHierarchy)
            {
                // While the animator's object is inactive, the previously sampled info is reused
                // for the check below.
                info = ant.GetCurrentAnimatorStateInfo(0);
            }
            if (info.normalizedTime >= 1)
            {
                ant.enabled = false;
                isComplate = true;
                timeScale.timeScale = 1;
            }
        }
        //新增射线检测
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                Transform star = hit.collider.transform;
                //判断点击位置是否可以放大和缩小
                if (star.name == "Sun" || star.name == "Mercury" || star.name == "Venus" || star.name == "Earth" || star.name == "Moon" || star.name == "Mars" || star.name == "Jupiter" || star.name == "Saturn" || star.name == "Uranus" || star.name == "Neptune")
                {
                    // Only colliders named one of the ten bodies get here, and each must carry a
                    // Space_HaibaoStarEvent.
                    Space_HaibaoStarEvent t_Event = star.GetComponent<Space_HaibaoStarEvent>();
                    if (!isDown)
                    {
                        // The flag pair picks the action: can-zoom-in without can-zoom-out zooms
                        // in, and the reverse zooms out.
                        if ((t_Event.canFangda == true) && (t_Event.canSuoxiao == false))
                        {
                            // Earth and Moon share one toggle: clicking either acts on stars[3]
                            // and stars[4] together, so those slots must hold them.
                            if (star.name == "Earth" || star.name == "Moon")
                            {
                                stars[3].GetComponent<Space_HaibaoStarEvent>().Fangda();
                                stars[4].GetComponent<Space_HaibaoStarEvent>().Fangda();
                            }
                            else
                            {
                                t_Event.Fangda();
                            }
                        }
                        if ((t_Event.canFangda == false) && (t_Event.canSuoxiao == true))
                        {
                            if (star.name == "Earth" || star.name == "Moon")
                            {
                                stars[3].GetComponent<Space_HaibaoStarEvent>().Suoxiao();
                                stars[4].GetComponent<Space_HaibaoStarEvent>().Suoxiao();
                            }
                            else
                            {
                                t_Event.Suoxiao();
                            }
                        }
                    }
                    else
                    {
                        // Any click on a body in the down mode hides and closes the video.
                        movie.SetActive(false);
                        mediaPlayer.CloseVideo();
                        // The check runs before Add, so counts 0 and 1 pass and the list stops at
                        // 2. Turning off the collider stops the same body being picked twice.
                        if (centreStar.Count <= 1)
                        {
                            if (!imageL.IsActive())
                            {
                                ShowUI(true);
                            }
                            star.GetComponent<Collider>().enabled = false;
                            centreStar.Add(t_Event.centreStar);
                            t_Event.Click();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns to the orbiting mode. It re-enables the animator and clears isComplate so Update
    /// waits for the animation again, empties the picks, stops video and audio, and puts each body
    /// back under its own parent with its Start snapshot.
    /// </summary>
    public void ReSetTaiyangxi()
    {
        btnDown.SetActive(false);
        taiyangxi.SetActive(true);
        bg.SetActive(false);
        ant.enabled = true;
        isComplate = false;
        isDown = false;
        ShowUI(false);
        centreStar.Clear();
        movie.SetActive(false);
        mediaPlayer.CloseVideo();
        myAudio.Stop();
        //恢复位置

        for (int i = 0; i < stars.Length; i++)
        {
            //移除父子级
            stars[i].SetParent(starsParent[i]);
            stars[i].localPosition = starsStartPosition[i];
            stars[i].localScale = starsStartScale[i];
            //天王星还需要特殊的旋转
            if (i == 8)
            {
                // This slot gets a fixed tilt rather than its snapshot; BtnDown gives the same
                // slot (300, 240, 0).
                stars[i].localEulerAngles = new Vector3(340, 240, 0);
            }
            else
            {
                stars[i].localEulerAngles = starsStartRotation[i];
            }
            //恢复旧状态
            TrailRenderer trail = stars[i].GetComponent<TrailRenderer>();
            if (trail)
            {
                trail.Clear();
                trail.enabled = true;
            }

            //恢复行星的state状态
            var eve = stars[i].GetComponent<Space_HaibaoStarEvent>();
            // Reset to the zoom-in state, so the next click on this body zooms in.
            eve.canFangda = true;
            eve.canSuoxiao = false;
        }
    }

    public void ShowUI(bool show)
    {
        imageL.gameObject.SetActive(show);
        imageR.gameObject.SetActive(show);
        title.gameObject.SetActive(show);
    }

    /// <summary>
    /// The path is relative to StreamingAssets. A video already playing is stopped and closed
    /// first, then playVideo opens the new one after its delay.
    /// </summary>
    public void PlayMovieInfo()
    {
        string path = "Movies/Spaces/StartInfo/taiyangxi.mp4";
        replayBtn.SetActive(false);

        if (mediaPlayer.Control.IsPlaying())
        {
            mediaPlayer.Control.Stop();
            mediaPlayer.CloseVideo();
        }
        if (!string.IsNullOrEmpty(path))
        {
            StartCoroutine(playVideo(path));
        }
    }

    IEnumerator playVideo(string path)
    {
        int picks = centreStar.Count;
        yield return new WaitForSeconds(1f);
        // A planet picked or a reset during the wait has closed the video, so it stays closed.
        if (!isDown || centreStar.Count != picks) yield break;
        // With looping off, playback reaches FinishedPlaying, which is what shows the replay
        // button.
        mediaPlayer.m_Loop = false;
        movie.SetActive(true);
        mediaPlayer.OpenVideoFromFile(MediaPlayer.FileLocation.RelativeToStreamingAssetsFolder, path, true);
        // The listener is added once per play and cleared on finish, so a replay does not stack
        // handlers.
        mediaPlayer.Events.RemoveListener(OnVideoEvent);
        mediaPlayer.Events.AddListener(OnVideoEvent);

    }

    public void OnVideoEvent(MediaPlayer mp, MediaPlayerEvent.EventType et, ErrorCode errorCode)
    {
        if (et == MediaPlayerEvent.EventType.FinishedPlaying)
        {
            // Removes every listener, not only OnVideoEvent, then shows the replay button and
            // closes the video.
            mediaPlayer.Events.RemoveAllListeners();
            replayBtn.SetActive(true);
            mediaPlayer.CloseVideo();
        }

    }

    public void BtnDown()
    {
        // The close button stays off until a body's 1.2 s move tween completes; the first tween to
        // finish turns it back on.
        closeBtn.enabled = false;
        timeScale.timeScale = 1;
        // playVideo reads isDown only after its 1 s wait, so setting isDown just after this call
        // still lets the video start.
        PlayMovieInfo();
        isDown = true;
        bg.SetActive(true);
        btnDown.SetActive(false);
        taiyangxi.SetActive(false);
        for (int i = 0; i < stars.Length; i++)
        {
            // SetParent keeps the world position, so each move tween starts from where the body
            // currently is.
            stars[i].SetParent(star);
            TrailRenderer trail = stars[i].GetComponent<TrailRenderer>();
            if (trail)
            {
                trail.Clear();
                trail.enabled = false;
            }
            // Scale is reset to the snapshot before tweening, so repeated switches don't compound.
            // A snapshot scale of 0.5 ends at 0.9, or 1.5 for the Moon.
            stars[i].localScale = starsStartScale[i];
            stars[i].GetComponent<Space_HaibaoStarEvent>()._name.gameObject.SetActive(false);
            if (i == 8)
            {
                stars[i].localEulerAngles = new Vector3(300, 240, 0);
            }
            // Targets are the world positions of starTransform[i].
            stars[i].DOMove(starTransform[i].position, 1.2f).SetEase(Ease.InOutQuad).SetAutoKill().OnComplete(() => { closeBtn.enabled = true; });
            if (stars[i].name == "Moon")
            {
                stars[i].DOScale(stars[i].localScale * 3, 1.2f).SetEase(Ease.InOutQuad).SetAutoKill();
            }
            else
            {
                stars[i].DOScale(stars[i].localScale * 1.8f, 1.2f).SetEase(Ease.InOutQuad).SetAutoKill();
            }
        }
    }


}
