/*
 * Starts Umeng analytics on Start with an app key and the channel set in the inspector, then turns
 * off its logging.
 */
using UnityEngine;

public class UmengStart : MonoBehaviour {

    public string channelId = "Android Store";
    // Use this for initialization
    void Start()
    {
        Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", channelId);
        Umeng.Analytics.SetLogEnabled(false);
    }
}
