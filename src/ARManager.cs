/*
 * Drives the AR scene's Vuforia image targets through a static instance: it remembers which
 * tracked object is on show, unregisters the other targets' trackable handlers while one is in
 * use, and registers them all again later. ButtonClose hides the shown object and its buttons,
 * resets the dinosaur game's state and panels when that object is named "DinoGame", shows the
 * tracking-area panel and starts the delayed re-registration. Time scale is put back to 1 on
 * start, on disable and on close.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class ARManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so it refers to whichever ARManager woke last.
    /// </summary>
    public static ARManager instance;
    //当前视频播放的gameobject
    [HideInInspector]
    public GameObject nowTrackingObject = null;
    public GameObject button_Close;
    public GameObject button_Camera;
    /// <summary>
    /// Every entry needs a DefaultTrackableEventHandler component, since the result of GetComponent
    /// is called without a check.
    /// </summary>
    public List<GameObject> allImageTarget = new List<GameObject>();

    public GameObject panel_TrackingArea;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        Time.timeScale = 1;
    }

    void OnDisable()
    {
        Time.timeScale = 1;
    }

    public void SetNowTrackingObecjt(GameObject obj)
    {
        nowTrackingObject = obj;

        // Reads obj.name, so obj must not be null.
        Umeng.Analytics.Event("AR_TrackingObjectName", obj.name);
    }

    public void SetDisableOtherImageTarget(GameObject go)
    {
        for (int i = 0; i < allImageTarget.Count; i++)
        {
            // Targets are matched by name, so any target sharing go's name also stays registered.
            if (allImageTarget[i].name != go.name)
            {
                allImageTarget[i].GetComponent<Vuforia.DefaultTrackableEventHandler>().UnRegister();
            }
        }
    }

    public void Button_BackHome()
    {
        SceneManager.LoadSceneAsync("HomeScene");
    }

    public void ButtonClose()
    {
        Time.timeScale = 1f;
        // The handler is looked up on the root of the shown object's hierarchy, not on the object
        // itself.
        nowTrackingObject.transform.root.GetComponent<Vuforia.DefaultTrackableEventHandler>().UnRegister();
        nowTrackingObject.SetActive(false);
        button_Close.SetActive(false);
        button_Camera.SetActive(false);

        if(nowTrackingObject != null && nowTrackingObject.name == "DinoGame")
        {
            DinoGameManager.instance.BackToStartGame();
            DinoGameManager.instance.GameStart = false;
            DinoGameManager.instance.panel_Begin.SetActive(false);
            DinoGameManager.instance.panel_Instructions.SetActive(false);
            DinoGameManager.instance.panel_Pause.SetActive(false);
            DinoGameManager.instance.panel_Score.SetActive(false);
            DinoGameManager.instance.ui_Element.SetActive(false);
        }

        panel_TrackingArea.SetActive(true);
        StartCoroutine(RegisterHandler());
    }

    IEnumerator RegisterHandler()
    {
        // WaitForSeconds counts scaled time, and ButtonClose sets timeScale to 1 before starting
        // this, so the delay elapses.
        yield return new WaitForSeconds(1.5f);
        for (int i = 0; i < allImageTarget.Count; i++)
        {
            allImageTarget[i].GetComponent<Vuforia.DefaultTrackableEventHandler>().Register();
        }
    }

    public void RegisterAllHandler()
    {
        StartCoroutine(RegisterHandler());
    }

    public void UnRegisterAllHandler()
    {
        for (int i = 0; i < allImageTarget.Count; i++)
        {
            allImageTarget[i].GetComponent<Vuforia.DefaultTrackableEventHandler>().UnRegister();
        }
    }

    public void SetButtonCamerCloseEnable(bool close,bool camera)
    {
        NGUIDebug.Log("buttonCamera");
        button_Close.SetActive(close);
        button_Camera.SetActive(camera);
    }

	// Update is called once per frame
	void Update () {

    }


    void ButtonPlayDataMovie()
    {


    }
    

}
