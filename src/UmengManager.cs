using UnityEngine;

public class UmengManager : MonoBehaviour {

    private bool isPause = true;
    // Use this for initialization
    void Start () {
        // Kept across scene loads so pauses and quit are reported for the whole app.
        DontDestroyOnLoad(transform.gameObject);
        Umeng.Analytics.onResume(Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
    }
	
    /// <summary>
    /// The flag flips on every call, so this assumes calls alternate pause and resume, starting
    /// with a pause.
    /// </summary>
    void OnApplicationPause()
    {
        if (isPause)
        {
            Umeng.Analytics.onPause();
        }
        else
        {
            Umeng.Analytics.onResume(Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
        }
        isPause = !isPause;
    }

    void OnApplicationQuit()
    {
        Umeng.Analytics.onKillProcess();
    }
}
