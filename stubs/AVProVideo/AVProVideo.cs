// Stand-in for AVPro Video (RenderHeads.Media.AVProVideo): MediaPlayer, its control and events, and the DisplayUGUI
// graphic. No decoding: an opened MP4 plays for the duration in its header (mvhd box) against scaled time.
using System.IO;
using UnityEngine;
using UnityEngine.Events;

namespace RenderHeads.Media.AVProVideo
{
    public class MediaPlayerEvent : UnityEvent<MediaPlayer, MediaPlayerEvent.EventType, ErrorCode>
    {
        /// <summary>
        /// Only FinishedPlaying and Error exist in this stub; AVPro also raises events such as
        /// ReadyToPlay and Started, which never fire here.
        /// </summary>
        public enum EventType { FinishedPlaying, Error }
    }

    public class MediaControl
    {
        internal float duration, time;
        internal bool open, looping;
        bool playing, paused;

        public bool IsPlaying() { return playing; }
        public bool IsPaused() { return paused; }
        public void SetLooping(bool loop) { looping = loop; }

        public void Play()
        {
            if (!open) return;
            if (time >= duration) time = 0;
            playing = true;
            paused = false;
        }

        public void Pause()
        {
            if (playing) paused = true;
            playing = false;
        }

        public void Stop() { playing = paused = false; }

        public void CloseVideo()
        {
            Stop();
            open = false;
            time = duration = 0;
        }

        internal bool Advance(float dt)
        {
            if (!playing) return false;
            time += dt;
            if (time < duration) return false;
            if (looping && duration > 0)
            {
                time %= duration;
                return false;
            }
            time = duration;
            playing = false;
            return true;
        }
    }

    public class MediaPlayer : MonoBehaviour
    {
        /// <summary>
        /// Only the StreamingAssets location exists here; AVPro also opens absolute paths or URLs
        /// and files relative to other folders.
        /// </summary>
        public enum FileLocation { RelativeToStreamingAssetsFolder }

        public bool m_Loop;
        readonly MediaControl control = new MediaControl();
        readonly MediaPlayerEvent events = new MediaPlayerEvent();
        bool failed;

        public MediaControl Control { get { return control; } }
        public MediaPlayerEvent Events { get { return events; } }

        public bool OpenVideoFromFile(FileLocation location, string path, bool autoPlay = true)
        {
            CloseVideo();
            string file = Path.Combine(Application.streamingAssetsPath, path);
            failed = !File.Exists(file);
            if (failed)
            {
                Debug.LogError("[AVProVideo] Loading failed. File not found: " + file);
                return false;
            }
            using (var reader = new BinaryReader(File.OpenRead(file))) control.duration = FindDuration(reader, reader.BaseStream.Length);
            control.open = true;
            control.looping = m_Loop;
            if (autoPlay) control.Play();
            return true;
        }

        public void Play() { control.Play(); }
        public void Pause() { control.Pause(); }

        public void CloseVideo() { control.CloseVideo(); }

        // Events are raised from the player's Update, as AVPro does: a failed open, then the end of playback.
        void Update()
        {
            if (failed)
            {
                failed = false;
                events.Invoke(this, MediaPlayerEvent.EventType.Error, ErrorCode.LoadFailed);
            }
            if (control.Advance(Time.deltaTime)) events.Invoke(this, MediaPlayerEvent.EventType.FinishedPlaying, ErrorCode.None);
        }

        // Walks the MP4 boxes down into moov to its mvhd: version 0 has 32-bit times, version 1 64-bit.
        static float FindDuration(BinaryReader r, long end)
        {
            while (r.BaseStream.Position + 8 <= end)
            {
                long start = r.BaseStream.Position, size = ReadUInt(r, 4);
                string type = new string(r.ReadChars(4));
                if (size == 1) size = ReadUInt(r, 8);
                else if (size == 0) size = end - start;
                if (type == "moov") return FindDuration(r, start + size);
                if (type == "mvhd")
                {
                    int bytes = r.ReadByte() == 1 ? 8 : 4;
                    r.ReadBytes(3 + 2 * bytes);
                    float timescale = ReadUInt(r, 4);
                    return ReadUInt(r, bytes) / timescale;
                }
                r.BaseStream.Position = start + size;
            }
            return 0;
        }

        static long ReadUInt(BinaryReader r, int bytes)
        {
            long value = 0;
            foreach (byte b in r.ReadBytes(bytes)) value = value << 8 | b;
            return value;
        }
    }

    /// <summary>
    /// Draws nothing here and has no media player field, unlike AVPro's DisplayUGUI, which shows
    /// the player's video frames on the canvas.
    /// </summary>
    public class DisplayUGUI : UnityEngine.UI.Graphic
    {
    }
}
