/*
 * Serves as the home screen hub. Awake stores the device identifiers in static fields. Button
 * handlers pass QR and phone verification to VerifyUser and set the user's age. Other handlers
 * load the AR or VR scene asynchronously behind a loading panel and log an analytics event. Each
 * new HomeManager's Awake overwrites the static fields and the static instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HomeManager : MonoBehaviour
{
    public static string deviceId = string.Empty;
    public static string deviceInfo = string.Empty;

    public static string phoneNO = string.Empty;

    //存储二维码内容
    public static string QRResult = string.Empty;
    public static HomeManager instance;

    public static bool activation_QRCode;

    public VerifyUser verifyUser;
    public GameObject registerPanel;
    public GameObject quitePanel;


    public GameObject QRManager;
    public bool enableLicense;

    private static System.Action ko;

    // Use this for initialization
    private void Awake()
    {
        instance = this;

        deviceId = SystemInfo.deviceUniqueIdentifier;
        deviceInfo = SystemInfo.deviceModel;
        Loom.QueueOnMainThread(() => { Debug.Log("Loom"); });
    }

    // Update is called once per frame
    private void Update()
    {
        // On Android the back button also arrives as Escape, so it opens the quit panel as well.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            quitePanel.SetActive(true);
        }
    }

    public void Quite()
    {
        Application.Quit();
    }

    public void VerifyQRCode(string result)
    {
        verifyUser.VerifyQRCode(result);
    }

    public void VerifyPhone(string result)
    {
        verifyUser.VerifyPhoneNO(result);
    }

    public void AdduserAge(int _age)
    {
        // verifyUser.user must already exist before the age is set.
        verifyUser.user.age = _age;
    }


    /// <summary>
    /// StartCoroutine runs loadScene up to its first yield, so the load has begun before the panel
    /// is shown.
    /// </summary>
    public void LoadARScene()
    {
        StartCoroutine(loadScene("ARScene_Try"));
        Umeng.Analytics.Event("choose_AR_VRButton", "AR");
        LoadingPanel.Show();
    }

    public void LoadVRScene()
    {
        StartCoroutine(loadScene("VR_EnterTip"));
        Umeng.Analytics.Event("choose_AR_VRButton", "VR");
        LoadingPanel.Show();
    }

    public void Button_Try()
    {
        StartCoroutine(loadScene("ARScene_Try"));
        Umeng.Analytics.Event("choose_AR_VRButton", "AR_Try");
        LoadingPanel.Show();
    }

    public void Button_Verify()
    {
        QRManager.GetComponent<QRDecode>().OpenQRCamera();
    }

    private System.Collections.IEnumerator loadScene(string name)
    {
        var async = SceneManager.LoadSceneAsync(name);
        yield return async;
        // The coroutine resumes only after the AsyncOperation completes, so the panel closes once
        // the scene has finished loading.
        if (async.isDone)
        {
            LoadingPanel.Close();
        }
    }

    public void OpenShop()
    {
        Application.OpenURL("http://shop.example/Shop/index/sid/4017672.html");
    }

    public void OpenTestWeb()
    {
        Application.OpenURL("http://app.example/ARtest/category.html?index=8");
    }

    public void OpenPrivacy()
    {
        Application.OpenURL("http://app.example/html/privacy/privacy.html");
    }
}
