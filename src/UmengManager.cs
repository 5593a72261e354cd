using UnityEngine;

public class UmengManager : MonoBehaviour {

    // Use this for initialization
    void Start () {
        // Kept across scene loads so pauses and quit are reported for the whole app.
        DontDestroyOnLoad(transform.gameObject);
        Umeng.Analytics.onResume(Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
    }
	
    /// <summary>
    /// The engine says whether the app is pausing or resuming; a pause is reported as a pause and
    /// a resume as a resume.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            Umeng.Analytics.onPause();
        }
        else
        {
            Umeng.Analytics.onResume(Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
        }
    }

    void OnApplicationQuit()
    {
        Umeng.Analytics.onKillProcess();
    }
}
