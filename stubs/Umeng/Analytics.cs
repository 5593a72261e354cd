// Stand-in for the Umeng analytics SDK (Umeng.Analytics): keeps and logs every call (events, session starts,
// resumes, pauses, the app key and channel) for the host to read; sends nothing.
using System.Collections.Generic;
using UnityEngine;

namespace Umeng
{
    public static class Analytics
    {
        public static string AppKey, ChannelId;
        public static int Starts, Resumes, Pauses, Kills;
        public static readonly List<(string id, string label)> Events = new List<(string, string)>(),
            Begun = new List<(string, string)>(), Ended = new List<(string, string)>();

        static Analytics()
        {
            EngineHost.Resetting += () =>
            {
                AppKey = ChannelId = null;
                Starts = Resumes = Pauses = Kills = 0;
                Events.Clear();
                Begun.Clear();
                Ended.Clear();
            };
        }

        static void Log(string call)
        {
            Debug.Log("Umeng." + call);
        }

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            AppKey = appKey;
            ChannelId = channelId;
            Starts++;
            Log("StartWithAppKeyAndChannelId " + appKey + " " + channelId);
        }

        /// <summary>
        /// The value changes nothing in this stub, which only logs the call, unlike the Umeng SDK,
        /// where it turns the SDK's own log output on or off.
        /// </summary>
        public static void SetLogEnabled(bool value)
        {
            Log("SetLogEnabled " + value);
        }

        public static void onResume(string appKey, string channelId)
        {
            Resumes++;
            Log("onResume " + appKey + " " + channelId);
        }

        public static void onPause()
        {
            Pauses++;
            Log("onPause");
        }

        public static void onKillProcess()
        {
            Kills++;
            Log("onKillProcess");
        }

        public static void Event(string eventId, string label)
        {
            Events.Add((eventId, label));
            Log("Event " + eventId + " " + label);
        }

        public static void EventBegin(string eventId, string label)
        {
            Begun.Add((eventId, label));
            Log("EventBegin " + eventId + " " + label);
        }

        public static void EventEnd(string eventId, string label)
        {
            Ended.Add((eventId, label));
            Log("EventEnd " + eventId + " " + label);
        }
    }
}
