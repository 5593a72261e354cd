/*
 * Every time seconds (15 by default), shows scaningTip again, but only after this scene's ARTips
 * key exists, meaning the intro tip is gone. A click hides it, and disabling this component hides
 * it too.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Tip_Scaning : MonoBehaviour {
    public GameObject scaningTip;
    public float time=15;
    float tmpTime = 0;
    void OnEnable()
    {
        tmpTime = 0;
    }
	void Update () {
        tmpTime = tmpTime + Time.deltaTime;
        
        if (tmpTime >time)
        {
            if (PlayerPrefs.HasKey("ARTips" + SceneManager.GetActiveScene().name ) &&scaningTip)
            {
                scaningTip.SetActive(true);
            }

            // The timer is reset here, not on click, so the tip comes back on a fixed cycle.
            tmpTime = 0;
        }
        if (Input.GetMouseButtonDown(0) && scaningTip)
        {
            scaningTip.SetActive(false);
        }
	}
    void OnDisable()
    {
        if (scaningTip)
        {
            scaningTip.SetActive(false);
        }
    }
}
