using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// The handler on each card (image target). It hears the tracker only while registered. A found
    /// card shows its content (its children) and has ARManager unregister the other cards; the
    /// content stays until ARManager.ButtonClose.
    /// </summary>
    public class DefaultTrackableEventHandler : MonoBehaviour, ITrackableEventHandler
    {
        public void Register()
        {
            GetComponent<TrackableBehaviour>().RegisterTrackableEventHandler(this);
        }

        public void UnRegister()
        {
            GetComponent<TrackableBehaviour>().UnregisterTrackableEventHandler(this);
        }

        public void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus)
        {
            if (newStatus == TrackableBehaviour.Status.DETECTED ||
                newStatus == TrackableBehaviour.Status.TRACKED ||
                newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
            {
                OnTrackingFound();
            }
        }

        private void OnTrackingFound()
        {
            foreach (Transform child in transform)
            {
                child.gameObject.SetActive(true);
            }
            ARManager.instance.SetDisableOtherImageTarget(gameObject);
        }
    }
}
