/*
 * Keeps gaze input disabled while this object's animation plays. Once layer 0's state passes 0.95
 * normalized time, it disables the Animator and enables input, a single time.
 */
using UnityEngine;

public class Spaces_SetCameraAnimationTime : MonoBehaviour {

    Animator ant;
    bool isComplate;
    public CommonGazeInputModule input;
    void Awake()
    {
        ant = GetComponent<Animator>();
    }

	void Start () {
        input.enabled = false;
	}

	void Update () {
        if (!isComplate)
        {
            if (ant.GetCurrentAnimatorStateInfo(0).normalizedTime>0.95f)
            {
                ant.enabled = false;
                input.enabled = true;
                isComplate = true;
            }
        }
	}
}
