/*
 * Switches the referenced head out of VR mode at Start if VR mode was on.
 */
using UnityEngine;

public class ChangeTest : MonoBehaviour {

    public MojingVRHead mojing;
    void Awake () {
      
    }

    void Start()
    {
        if (mojing.VRModeEnabled)
        {
            mojing.VRModeEnabled = false;
        }
    }

	void Update () {
	}
}
