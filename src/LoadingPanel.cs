/*
 * Lets any code show or hide the loading panel through a static flag, without a reference; each
 * Update applies the flag to panel, and OnEnable resets it to hidden.
 */
using UnityEngine;

public class LoadingPanel : MonoBehaviour {
    public GameObject panel;
    private static  bool show = false;

    void OnEnable()
    {
        
        show=false;
    }
    void Update () 
    {
	    panel.SetActive(show);
	}
    public static void Show()
    {
        show = true;
    }
    public static void Close()
    {
        show = false;
    }
}
