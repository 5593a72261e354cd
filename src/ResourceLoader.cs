/*
 * Thin wrappers over Resources. A load returns null when nothing exists at the path. UnloadAsset
 * is an instance method, so calling it needs an object.
 */
using UnityEngine;

public class ResourceLoader {
    
    public static Texture2D LoadTexture2D(string path)
    {
        return Resources.Load<Texture2D>(path);
    }
    public  static  AudioClip LoadAudio(string path)
    {
       return  Resources.Load<AudioClip>(path);
    }
    public void UnloadAsset(Object res)
    {
        Resources.UnloadAsset(res);
    }
}
