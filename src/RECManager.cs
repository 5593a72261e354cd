/*
 * Drives screen recording from one button. A click starts the recorder, and once its started
 * callback fires, the button's sprite and listener switch to stop. The stopped callback switches
 * them back and runs a short save notice. While started, Update adds up nowTime and stops the
 * recording itself at maxTime.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class RECManager : MonoBehaviour {

    public Sprite sprite_recorde, sprite_stop;
    public GameObject waterMark;
    private Image button_img;
    private Button button_REC;

	public static string videoPath;
	public bool started;

	private float nowTime;
	public float minTime = 2;
	public float maxTime = 200;

	private void Awake()
	{
		button_img = GetComponent<Image> ();
		button_REC = GetComponent<Button> ();


	}

	void Start () {
		button_REC.onClick.AddListener (Button_Start);
	}

	void OnDisable()
	{
		started = false;
		cn.sharerec.ShareREC.StopRecorder ();
	}


	void Update () {
		if (started) {
			nowTime += Time.deltaTime;
            if (nowTime >= maxTime)
            {
                Button_Stop();
                Messages.ShowMessage("已达到最大录制时长!");
                // Clearing here lets the next Button_Start pass its zero check.
                nowTime = 0;
            }
		}
		
	}

	public void Button_Start()
	{
		// nowTime is 0 only before the first recording and after a stop resets it, so a second
		// start is refused while a timed recording runs.
		if (nowTime.Equals (0)) {
			started = true;
            NGUIDebug.Log("started");
            cn.sharerec.ShareREC.OnRecorderStartedHandler = new cn.sharerec.ShareREC.OnRecorderStarted(onStarted);
			cn.sharerec.ShareREC.StartRecorder ();
		}
	}

	public void Button_Stop(){
		// With minTime 2, a click at 1.5 s only shows a message. When timeScale is 0, deltaTime is
		// 0 and nowTime stops growing, so the minimum is waived.
		if (nowTime >= minTime || Time.timeScale ==  0) {
			NGUIDebug.Log ("onStopped");
			started = false;
			cn.sharerec.ShareREC.OnRecorderStoppedHandler = new cn.sharerec.ShareREC.OnRecorderStopped(onStopped);
			cn.sharerec.ShareREC.StopRecorder ();
		}else{
			Messages.ShowMessage("录制时间不少于2秒");
		}
	}

    private void onStarted()
    {
        if (waterMark)
        {
            waterMark.SetActive(true);
        }
        started = true;
        button_img.sprite = sprite_stop;
        button_REC.onClick.RemoveListener(Button_Start);
        button_REC.onClick.AddListener(Button_Stop);
    }

    private void onStopped()
    {
        Messages.ShowMessage("正在保存...");
        if (waterMark)
        {
            waterMark.SetActive(false);
        }
        started = false;
        nowTime = 0;
        button_img.sprite = sprite_recorde;
        button_REC.onClick.RemoveListener(Button_Stop);
        button_REC.onClick.AddListener(Button_Start);
        // The button stays disabled until SavaMovie finishes its 1.2 s of waiting.
        button_REC.interactable = false;
        StartCoroutine(SavaMovie());
    }

	IEnumerator SavaMovie(){
		yield return new WaitForSeconds (0.2f);

        yield return new WaitForSeconds(1.0f);

        Messages.ShowMessage("已保存至:SD卡/妙懂课堂");

        button_REC.interactable = true;
    }
}
