/*
 * Shows an AR intro tip once per scene and defers ARManager's RegisterAllHandler until the tip is
 * dismissed. Dismissing it with a click or tap stores "ARTips" plus the scene name, and when that
 * key already exists the tip hides itself at Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Tip_ARScene : MonoBehaviour {
    float tmp;
    void Awake()
    {

    }
	void Start () {
        if(PlayerPrefs.HasKey("ARTips"+SceneManager.GetActiveScene().name))
        {
            ARManager.instance.RegisterAllHandler();
            gameObject.SetActive(false);
        }
	}
	
	
	void Update () {
	    if(Input.GetMouseButtonDown(0))
        {
            PlayerPrefs.SetString("ARTips"+SceneManager.GetActiveScene().name, "true");
             ARManager.instance.RegisterAllHandler();
            gameObject.SetActive(false);
        }
	}
}
