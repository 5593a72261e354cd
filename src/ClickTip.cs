/*
 * The first MouseDown hides the tip and saves "click" plus this object's name in PlayerPrefs, so
 * later calls and other scripts checking that key treat the tip as seen.
 */
using UnityEngine;

public class ClickTip : MonoBehaviour
{
    public GameObject clickTip;

    void Start()
    {

    }

    public void MouseDown()
    {

        if (!PlayerPrefs.HasKey("click" + gameObject.name))
        {
            clickTip.SetActive(false);
            PlayerPrefs.SetString("click" + gameObject.name, "true");

        }

    }
}
