/*
 * Hides the GameObject this component is on whenever Close is called.
 */
using UnityEngine;

public class CloseSelf : MonoBehaviour {

    public void Close()
    {
        gameObject.SetActive(false);
    }
	
}
