/*
 * Sets Vuforia's camera to continuous autofocus when Vuforia starts, and again each time the pause
 * callback reports that it is no longer paused.
 */
using UnityEngine;
using Vuforia;

public class CameraDeviceAutoFocus : MonoBehaviour
{
    void Start()
    {
        VuforiaBehaviour.Instance.RegisterVuforiaStartedCallback(OnVuforiaStarted);
        VuforiaBehaviour.Instance.RegisterOnPauseCallback(OnPaused);
    }

    void OnVuforiaStarted()
    {
        CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);

    }
    void OnPaused(bool paused)
    {
        if (!paused) 
    {
            CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
                  }
    }
}
