/*
 * On every enable, fades the material alpha of each child's renderer to 0.3 over 3 seconds.
 */
using UnityEngine;
using DG.Tweening;

public class Spaces_OrbitLineFader : MonoBehaviour {

	void OnEnable () {
        Fader();
	}

    void Fader()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetComponent<Renderer>().material.DOFade(.3f, 3);
        }
    }
}
