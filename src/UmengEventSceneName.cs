/*
 * Starts a "Scene_Name" analytics event with the active scene's name when enabled and ends it when
 * disabled.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Umeng;

public class UmengEventSceneName : MonoBehaviour {

    void OnEnable () {
        Analytics.EventBegin("Scene_Name",SceneManager.GetActiveScene().name);
	}
	
    void OnDisable () {
        Analytics.EventEnd("Scene_Name", SceneManager.GetActiveScene().name);
	}
}
