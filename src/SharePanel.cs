/*
 * Toggles sharePanel on each ShowSharePanel call, with isOn tracking its state; enabling this
 * component hides the panel and resets the flag.
 */
using UnityEngine;

public class SharePanel : MonoBehaviour {
    public GameObject sharePanel;
    private bool isOn;

	// Use this for initialization
	void Start () {
	}

    void OnEnable()
    {
        sharePanel.SetActive(false);
        isOn = false;
    }
    public void ShowSharePanel()
    {
        if (!isOn)
        {
            sharePanel.SetActive(true);
            isOn = !isOn;
        }
        else
        {
            sharePanel.SetActive(false);
            isOn = !isOn;
        }
    }
}
