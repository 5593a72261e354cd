/*
 * Loads a scene in the background while a slider shows progress and an image chosen by versionName
 * is displayed. The scene switch is held back until the slider has climbed to 1. Then unused
 * assets are unloaded and garbage is collected before activation is allowed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadSceneManager : MonoBehaviour {
    public Slider loadingAnimator;
    public Image loaingImg;

    AsyncOperation async;
    float displayProgress;
    float toProgress;

    void Start()
    {
      
    }

    public void Load(string sceneName, string versionName)
    {
        Sprite sp = Resources.Load<Sprite>("Images/LoadingImg/"+versionName);
        loaingImg.sprite = sp;
        loaingImg.SetNativeSize();
        StartCoroutine(loadScene(sceneName));
    }
    IEnumerator loadScene(string name)
    {
   
        async = SceneManager.LoadSceneAsync(name, LoadSceneMode.Single);
        // While activation is held back, Unity stops progress at 0.9.
        async.allowSceneActivation = false;
        yield return new WaitForEndOfFrame();
        yield return async;
    }
   
    void FixedUpdate()
    {
        if (async == null) { return; }
        if (async.progress <= 0.9f) { toProgress = async.progress; }
        // The slider moves 0.0045 per fixed step and is allowed up to progress + 0.1, which means
        // 1.0 once loading reaches 0.9. At a 0.02 s fixed step, a full bar takes at least about
        // 4.4 s.
        if (displayProgress < toProgress+0.1f) { displayProgress += 0.0045f; }
        Debug.Log(displayProgress);
        loadingAnimator.value = displayProgress;
        if (displayProgress >= 1)
        {
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
            async.allowSceneActivation = true;
        }


    }
}
