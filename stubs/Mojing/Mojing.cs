// Stand-in for the Mojing VR SDK: MojingVRHead's split view switch (kept and logged) and CommonGazeInputModule,
// which sends pointer enter/exit/click to what the centre of Camera.main looks at.
using UnityEngine;
using UnityEngine.EventSystems;

public class MojingVRHead : MonoBehaviour
{
    bool vrMode = true;

    public bool VRModeEnabled
    {
        get { return vrMode; }
        set
        {
            vrMode = value;
            Debug.Log("Mojing VR mode " + (value ? "on (split view)" : "off (single view)"));
        }
    }
}

public class CommonGazeInputModule : MonoBehaviour
{
    GameObject gazed;

    void Update()
    {
        Transform cam = Camera.main.transform;
        RaycastHit hit;
        Gaze(Physics.Raycast(new Ray(cam.position, cam.forward), out hit) ? hit.collider.gameObject : null);
        if (gazed && Input.GetMouseButtonDown(0))
            foreach (var handler in gazed.GetComponents<IPointerClickHandler>()) handler.OnPointerClick(new PointerEventData(null));
    }

    void OnDisable()
    {
        Gaze(null);
    }

    void Gaze(GameObject target)
    {
        if (target == gazed) return;
        if (gazed)
            foreach (var handler in gazed.GetComponents<IPointerExitHandler>()) handler.OnPointerExit(new PointerEventData(null));
        gazed = target;
        if (gazed)
            foreach (var handler in gazed.GetComponents<IPointerEnterHandler>()) handler.OnPointerEnter(new PointerEventData(null));
    }
}
