// Stand-in for ShareREC (cn.sharerec.ShareREC): a screen recorder that records nothing. StartRecorder and
// StopRecorder (while recording) call the started and stopped handlers at once; RecordAudioFromMic is a static flag.
using UnityEngine;

namespace cn.sharerec
{
    public class ShareREC : MonoBehaviour
    {
        public delegate void OnRecorderStarted();
        public delegate void OnRecorderStopped();

        public static OnRecorderStarted OnRecorderStartedHandler;
        public static OnRecorderStopped OnRecorderStoppedHandler;
        public static bool Recording, Mic = true;

        public bool RecordAudioFromMic
        {
            get { return Mic; }
            set { Mic = value; }
        }

        static ShareREC()
        {
            EngineHost.Resetting += () =>
            {
                OnRecorderStartedHandler = null;
                OnRecorderStoppedHandler = null;
                Recording = false;
                Mic = true;
            };
        }

        public static void StartRecorder()
        {
            Recording = true;
            Debug.Log("ShareREC: recording started");
            if (OnRecorderStartedHandler != null) OnRecorderStartedHandler();
        }

        public static void StopRecorder()
        {
            if (!Recording) return;
            Recording = false;
            Debug.Log("ShareREC: recording stopped");
            if (OnRecorderStoppedHandler != null) OnRecorderStoppedHandler();
        }
    }
}
