// Stand-in for the Unity engine's Animator, AnimatorStateInfo and Animation: no clips are played.
// An Animator keeps its parameters and its current state (set with Play) and counts the seconds spent
// in that state; every state is one second long.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private Dictionary<string, object> m_Params = new Dictionary<string, object>();
        private string m_State = "";
        private float m_Time;
        public float speed = 1f;

        private void Awake()
        {
            m_Params = new Dictionary<string, object>(m_Params);
        }

        private void Update()
        {
            m_Time += Time.deltaTime * speed;
        }

        private T Get<T>(string name)
        {
            return m_Params.TryGetValue(name, out object v) && v is T t ? t : default(T);
        }

        public void SetBool(string name, bool value) { m_Params[name] = value; }
        public bool GetBool(string name) { return Get<bool>(name); }
        public void SetInteger(string name, int value) { m_Params[name] = value; }
        public int GetInteger(string name) { return Get<int>(name); }
        public void SetFloat(string name, float value) { m_Params[name] = value; }
        public float GetFloat(string name) { return Get<float>(name); }

        // A trigger reads as a bool that stays set: no state machine consumes it.
        public void SetTrigger(string name) { m_Params[name] = true; }

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
        {
            m_State = stateName;
            m_Time = normalizedTime;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(m_State, m_Time);
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly string m_Name;

        internal AnimatorStateInfo(string name, float normalizedTime)
        {
            m_Name = name;
            this.normalizedTime = normalizedTime;
        }

        public float normalizedTime { get; }

        public bool IsName(string name)
        {
            return m_Name == name;
        }
    }

    public class Animation : Behaviour
    {
        private string m_Clip;

        public bool isPlaying
        {
            get { return m_Clip != null; }
        }

        // Plays the clip last played, or the default clip ("").
        public bool Play()
        {
            m_Clip ??= "";
            return true;
        }

        public void CrossFade(string animation)
        {
            m_Clip = animation;
        }

        public bool IsPlaying(string name)
        {
            return m_Clip == name;
        }
    }
}
