// Stand-in for the Unity engine's AudioClip and AudioSource: no sound is made; a source plays its
// clip for the clip's length in scaled time (or forever when looping).
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; private set; }

        // Clips a scene names (host assets): only the length counts.
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            // Only the length is kept; channels and stream are ignored and no samples exist, while
            // Unity's clip holds sample data.
            return new AudioClip(name, (float)lengthSamples / frequency);
        }

        // The length from a WAV file's header: the data chunk's size over the byte rate.
        internal static AudioClip FromWavFile(string path)
        {
            byte[] b = File.ReadAllBytes(path);
            int rate = 1, n;
            for (int i = 12; i + 8 <= b.Length; i += 8 + n + (n & 1))
            {
                n = BitConverter.ToInt32(b, i + 4);
                string id = Encoding.ASCII.GetString(b, i, 4);
                if (id == "fmt ") { rate = BitConverter.ToInt32(b, i + 16); }
                if (id == "data") { return new AudioClip(Path.GetFileNameWithoutExtension(path), (float)n / rate); }
            }
            return null;
        }
    }

    public class AudioSource : Behaviour
    {
        private AudioClip m_Clip;
        private bool m_Playing;
        private bool m_Paused;
        private float m_Time;
        private float m_OneShot;
        public float volume = 1f;
        public float pitch = 1f;
        public bool mute;
        public bool loop;

        public AudioClip clip
        {
            get { return m_Clip; }
            set
            {
                m_Clip = value;
                m_Playing = false;
            }
        }

        public bool isPlaying
        {
            get { return m_Playing && !m_Paused || m_OneShot > 0f; }
        }

        public void Play()
        {
            if (m_Clip == null) { return; }
            m_Playing = true;
            m_Paused = false;
            m_Time = 0f;
        }

        public void Pause()
        {
            m_Paused = true;
        }

        public void Stop()
        {
            m_Playing = m_Paused = false;
            m_OneShot = 0f;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (clip != null) { m_OneShot = Mathf.Max(m_OneShot, clip.length); }
        }

        private void Update()
        {
            m_OneShot = Mathf.Max(0f, m_OneShot - Time.deltaTime);
            // Play time grows by deltaTime whatever the pitch, while in Unity pitch sets playback
            // speed, so at pitch 2 a clip ends in half its length.
            if (m_Playing && !m_Paused && (m_Time += Time.deltaTime) >= m_Clip.length)
            {
                if (loop) { m_Time -= m_Clip.length; }
                else { m_Playing = false; }
            }
        }

        private void OnDisable()
        {
            Stop();
        }
    }
}
