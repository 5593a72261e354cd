/*
 * At Start, registers a click handler that passes this position, returnTime and path to the star
 * info manager's ThrowTo.
 */
using UnityEngine;

public class Spaces_PointEvent : MonoBehaviour {

    public string path;
    public float returnTime=3;
    void Start () {
        EventTriggerListener.Get(transform).onClick += Click;
	}

    private void Click()
    {
        Spaces_StarInfoManager.instance.ThrowTo(transform.position,returnTime,path);
    }
}
