// Stand-in for the Vuforia SDK (namespace Vuforia): the camera is a device, nothing is recognised from
// pixels; the host reports what the tracker sees through TrackableBehaviour.OnTrackerUpdate.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
    public interface ITrackableEventHandler
    {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    public class TrackableBehaviour : MonoBehaviour
    {
        public enum Status { NO_POSE, LIMITED, DETECTED, TRACKED, EXTENDED_TRACKED, UNKNOWN, UNDEFINED, NOT_FOUND }

        public Status CurrentStatus { get; private set; }
        readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();

        public void RegisterTrackableEventHandler(ITrackableEventHandler handler)
        {
            if (!handlers.Contains(handler)) handlers.Add(handler);
        }

        public bool UnregisterTrackableEventHandler(ITrackableEventHandler handler)
        {
            return handlers.Remove(handler);
        }

        public void OnTrackerUpdate(Status newStatus)
        {
            Status previous = CurrentStatus;
            CurrentStatus = newStatus;
            foreach (var handler in handlers.ToArray()) handler.OnTrackableStateChanged(previous, newStatus);
        }
    }

    public class VuforiaBehaviour : MonoBehaviour
    {
        static VuforiaBehaviour instance;
        bool hasStarted;
        Action started;
        Action<bool> paused;

        public static VuforiaBehaviour Instance
        {
            get { return instance ? instance : instance = FindObjectOfType<VuforiaBehaviour>(); }
        }

        public void RegisterVuforiaStartedCallback(Action callback)
        {
            started += callback;
            if (hasStarted) callback();
        }

        public void RegisterOnPauseCallback(Action<bool> callback) { paused += callback; }

        void Start()
        {
            hasStarted = true;
            if (started != null) started();
        }

        void OnApplicationPause(bool pause)
        {
            if (paused != null) paused(pause);
        }
    }

    public class CameraDevice
    {
        public enum FocusMode { FOCUS_MODE_NORMAL, FOCUS_MODE_TRIGGERAUTO, FOCUS_MODE_CONTINUOUSAUTO, FOCUS_MODE_INFINITY, FOCUS_MODE_MACRO }

        public static CameraDevice Instance { get; private set; } = new CameraDevice();
        public FocusMode focusMode { get; private set; }

        static CameraDevice()
        {
            EngineHost.Resetting += () => Instance = new CameraDevice();
        }

        /// <summary>
        /// Every mode is accepted and true returned; on a device the SDK returns false for a mode
        /// the camera does not support.
        /// </summary>
        public bool SetFocusMode(FocusMode mode)
        {
            focusMode = mode;
            return true;
        }
    }
}
