/*
 * Unlocks a home-screen button only when PlayerPrefs holds a license key for versionName;
 * otherwise it shows the "lock" child and a message. Start picks the click listener once, so a
 * license saved later takes effect only after this object starts again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AR_HomeScene_ButtonState : MonoBehaviour
{
    public bool isOnline = false;

    //场景名字
    public string versionName;
    public string sceneName;

    private Button button;

    private void Awake()
    {
        button = GetComponent<Button>();
    }

    void Start()
    {
        // The key is "License-" plus versionName, e.g. versionName "A" checks "License-A", and
        // only its presence counts.
        if (PlayerPrefs.HasKey("License" + "-" + versionName))
        {
            //开锁
            transform.Find("lock").gameObject.SetActive(false);
            button.onClick.AddListener(ChooseScene);
        }
        else
        {

            //关锁
            transform.Find("lock").gameObject.SetActive(true);
            button.onClick.AddListener(ButtonEvent);

        }

    }

    public void ButtonEvent()
    {
        if (isOnline)
        {
            Messages.ShowMessage("尚未授权,请返回首页软件授权处验证!");
        }
        else
        {
            Messages.ShowMessage("敬请期待！");
        }
    }

    public void ChooseScene()
    {


        StartCoroutine(loadScene(sceneName));
        //友盟统计
        Umeng.Analytics.Event("choose_AR_VRButton", sceneName);
        //切换界面的时候载入进度条
        LoadingPanel.Show();

    }


    /// <summary>
    /// Single mode unloads the current scene, and the loading panel that ChooseScene shows is
    /// closed once the load is done.
    /// </summary>
    IEnumerator loadScene(string name)
    {
        AsyncOperation async =  SceneManager.LoadSceneAsync(name, LoadSceneMode.Single);
        yield return async;
        if (async.isDone)
        {
            LoadingPanel.Close();

        }
    }

}
