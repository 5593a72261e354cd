/*
 * Loads every clip under Resources Audios/_name into a dictionary keyed by clip name and plays one
 * by name. With hasIdle set, it replays the clip named idle whenever the Animator is in idle and
 * nothing is playing.
 */
using System.Collections.Generic;
using UnityEngine;
[RequireComponent(typeof(AudioSource))]
public class ColliderChangeAudio : MonoBehaviour
{
    public string _name;
    private AudioSource audios;
    private Animator ant;
    private Dictionary<string,AudioClip> clips = new Dictionary<string,AudioClip>();

    public bool hasIdle = true;
    private void Awake()
    {
        audios = GetComponent<AudioSource>();

        if (hasIdle)

        ant = GetComponent<Animator>();


    }

    void Start()
    {
        AudioClip[] loadclips =    Resources.LoadAll<AudioClip>("Audios/" + _name);
        for (int i = 0; i < loadclips.Length;i ++)
        {

            // Add throws if two clips share a name.
            clips.Add(loadclips[i].name, loadclips[i]);
        }
    }

    private void Update()
    {
        //点击状态--idle 动画的时候 播放音效3D
        if (hasIdle)
        {
            if (ant.GetCurrentAnimatorStateInfo(0).IsName("idle") && !audios.isPlaying)
            {
                LoadAudio("idle");
            }
        }

    }
    /// <summary>
    /// 播放某段音频
    /// </summary>
    public void LoadAudio(string name)
    {

        audios.Stop();

        // The indexer throws KeyNotFoundException for a name that was not loaded.
        audios.clip = clips[name];
        audios.Play();
    }


}
