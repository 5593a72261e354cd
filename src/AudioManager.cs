/*
 * Plays a clip on a new temporary GameObject that is either parented to an emitter Transform or
 * placed at a fixed world point. The shorter overloads pass 1 for volume and pitch. Each call
 * creates its own AudioSource, schedules the object's destruction for when the clip ends, and
 * returns the source so the caller can adjust it while it plays.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

    public AudioSource Play(AudioClip clip, Transform emitter)
    {
        return Play(clip, emitter, 1.0f, 1.0f);
    }
    public AudioSource Play(AudioClip clip, Transform emitter, float volume)
    {
        return Play(clip, emitter, volume, 1.0f);
    }
    public AudioSource Play(AudioClip clip, Transform emitter, float volume, float pitch)
    {
        GameObject go = new GameObject("Audio: " + clip.name);
        go.transform.position = emitter.position;
        // Parenting makes the sound follow the emitter, and destroying the emitter also destroys
        // the sound.
        go.transform.parent = emitter;
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = volume;
        source.pitch = pitch;
        source.Play();
        // The object lives as long as the clip plays at this pitch.
        GameObject.Destroy(go, clip.length / pitch);
        return source;
    }

    public AudioSource Play(AudioClip clip, Vector3 point)
    {
        return Play(clip, point, 1.0f, 1.0f);
    }
    public AudioSource Play(AudioClip clip,Vector3 point,float volume)
    {
        return Play(clip, point, volume, 1.0f);
	}
    public AudioSource Play (AudioClip clip ,Vector3 point, float volume,float pitch)
    {
        GameObject go = new GameObject("Audio: " + clip.name);
        go.transform.position = point;
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = volume;
        source.pitch = pitch;
        source.Play();
        // Playback time shrinks as pitch rises, so a 3 s clip at pitch 1.5 is destroyed after 2 s.
        GameObject.Destroy(go,clip.length / pitch);
        return source;
    }
	
}
