/*
 * Fades this object's AudioSource to silence on request. Start stores the current volume and adds
 * the component to the audioFades list of the CameraFadeToLoadScene found on the object tagged
 * "VRCameraController", so that component can call Fade. Fade then lowers the volume linearly from
 * that stored value to 0 over 1.6 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class AudioFade : MonoBehaviour {
    AudioSource audioS;
    CameraFadeToLoadScene fader;
    float nowVol;
    bool m_IsFading;


    void Awake()
    {
        audioS = GetComponent<AudioSource>();
        fader = GameObject.FindGameObjectWithTag("VRCameraController").GetComponent<CameraFadeToLoadScene>();

    }
    void Start()
    {
        if(fader)
        {
            fader.audioFades.Add(this);
        }
        nowVol = audioS.volume;
    }
    public void Fade()
    {
        StartCoroutine(BeginFade(nowVol,0, 1.6f));
    }
    IEnumerator BeginFade(float startVol,float endVol, float duration)
    {
        m_IsFading = true;
        float timer = 0.0f;

        while (timer <= duration)
        {
            // timer / duration runs from 0 to 1, so at 0.8 s of a 1.6 s fade the volume is half of
            // startVol.
            audioS.volume = Mathf.Lerp(startVol, endVol, timer / duration);
            timer += Time.deltaTime;
            yield return null;
        }
        m_IsFading = false;

    }
 
}
