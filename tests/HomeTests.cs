/*
 * Drives the home and AR home scenes through EngineHost. Each test builds scenes in code, steps or
 * runs engine time, then checks found objects, the active scene name, the last opened URL, the
 * quit flag or the log. LoadingScene registers target scenes without loading them, so that
 * scene-changing calls have a registered scene to switch to. Loads go through a LoadingPanel: its
 * panel is active one Step after the request, and the target scene is active after 0.2 seconds.
 * Every test starts from the engine reset done by GameTest.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Home navigation and the scene buttons locked by licence.
public class HomeTests : GameTest
{
    /// <summary>
    /// Registers, but does not load, a scene holding only a LoadingPanel whose panel is built
    /// active; the first test checks that this panel is inactive once the load has finished.
    /// </summary>
    private static void LoadingScene(string name)
    {
        EngineHost.RegisterScene(name, () =>
        {
            LoadingPanel loading = Add<LoadingPanel>("LoadingPanel");
            loading.panel = Obj("Loading");
        });
    }

    [Fact]
    public void HomeButtonsLoadScenesBackKeyQuitsAndLinksOpen()
    {
        Scene(HomeScene.Name, HomeScene.Build);
        LoadingScene("ARScene_Try");
        // The first Step runs the home scene's start-up code, and both the log check and the
        // version label depend on it.
        EngineHost.Step();
        Assert.True(Logged("Loom"));
        Assert.Equal("版本: 1.0.0", GameObject.Find("VersionText").GetComponent<Text>().text);

        // OpenShop opens its URL at once: the check needs no Step.
        HomeManager.instance.OpenShop();
        Assert.Equal("http://shop.example/Shop/index/sid/4017672.html", EngineHost.LastOpenedURL);

        // On the home scene Escape shows the quit panel rather than quitting; quitting only
        // happens through Quite.
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.ReleaseKey(KeyCode.Escape);
        EngineHost.Step();
        Assert.True(GameObject.Find("QuitPanel").activeSelf);

        // The load is asynchronous: one Step shows the loading panel, and 0.2 seconds of engine
        // time completes the switch to the registered ARScene_Try.
        HomeManager.instance.LoadARScene();
        EngineHost.Step();
        Assert.True(GameObject.Find("Loading").activeSelf);
        EngineHost.Run(0.2f);
        Assert.Equal("ARScene_Try", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.False(Object.FindObjectOfType<LoadingPanel>().panel.activeSelf);

        // Home is rebuilt because the previous load replaced it, and HomeManager.instance is used
        // only after a Step on the fresh scene.
        Scene(HomeScene.Name, HomeScene.Build);
        EngineHost.Step();
        HomeManager.instance.Quite();
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void ArHomeSceneChoosesScenesAndGoesBack()
    {
        // The build callback runs inside Scene, so arHome is set before the first Step.
        AR_HomeScene arHome = null;
        Scene(SceneName.AR_Home, () =>
        {
            arHome = Add<AR_HomeScene>("AR_Home");
            Messages messages = Add<Messages>("Messages");
            messages.text = Add<Text>("MessageText");
            messages.mesPanel = Obj("MessagePanel", null, false);
            Add<LoadingPanel>("LoadingPanel").panel = Obj("Loading", null, false);
        });
        // The home target is a bare object, because only its scene name is checked when Escape
        // returns there.
        EngineHost.RegisterScene(HomeScene.Name, () => Obj("Home"));
        LoadingScene(SceneName.AR_Dinosaurs);
        EngineHost.Step();

        arHome.Enter();
        EngineHost.Step();
        Assert.Equal("敬请期待!", GameObject.Find("MessageText").GetComponent<Text>().text);
        Assert.True(GameObject.Find("MessagePanel").activeSelf);

        // Only the opened URL's prefix is checked.
        arHome.LoadUrl();
        Assert.StartsWith("https://cdn.example/", EngineHost.LastOpenedURL);

        arHome.ChooseScene(SceneName.AR_Dinosaurs);
        EngineHost.Step();
        Assert.True(GameObject.Find("Loading").activeSelf);
        EngineHost.Run(0.2f);
        Assert.Equal(SceneName.AR_Dinosaurs, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

        // A second AR_Home holding just the AR_HomeScene component; Escape on it needs nothing
        // else, and after 0.1 seconds the active scene is home.
        Scene(SceneName.AR_Home, () => Add<AR_HomeScene>("AR_Home"));
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.ReleaseKey(KeyCode.Escape);
        EngineHost.Run(0.1f);
        Assert.Equal(HomeScene.Name, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void HomeHelpersPanelsAndParallax()
    {
        SharePanel share = null;
        GyroScreen gyro = null;
        Animator menu = null;
        Scene("Home", () =>
        {
            share = Add<SharePanel>("Share");
            share.sharePanel = Obj("SharePanel");
            gyro = Add<GyroScreen>("Gyro");
            gyro.BG = Add<RectTransform>("BG");
            gyro.GA = Add<RectTransform>("GA");
            menu = Add<Animator>("Menu");
            menu.gameObject.AddComponent<MenuTween>();
            menu.gameObject.AddComponent<HomePage_ElementAnimationClick>();
            Add<ExitUI>("Exit");
        });
        EngineHost.Step();
        // The share panel was built active but is hidden after one Step; each ShowSharePanel call
        // then flips it.
        Assert.False(share.sharePanel.activeSelf);
        share.ShowSharePanel();
        Assert.True(share.sharePanel.activeSelf);
        share.ShowSharePanel();
        Assert.False(share.sharePanel.activeSelf);

        // SetAni flips the Animator's begin bool on each call, while Click sets click.
        menu.GetComponent<MenuTween>().SetAni();
        Assert.True(menu.GetBool("begin"));
        menu.GetComponent<MenuTween>().SetAni();
        Assert.False(menu.GetBool("begin"));
        menu.GetComponent<HomePage_ElementAnimationClick>().Click();
        Assert.True(menu.GetBool("click"));

        // An x acceleration of 0.9 held for 2 seconds is expected to leave the two layers at
        // exactly 80 and 45, compared without tolerance.
        EngineHost.SetAcceleration(new Vector3(0.9f, 0, 0));
        EngineHost.Run(2f);
        Assert.Equal(80f, gyro.BG.anchoredPosition.x);
        Assert.Equal(45f, gyro.GA.anchoredPosition.x);

        GameObject.Find("Exit").GetComponent<ExitUI>().QuitUI();
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void LockedSceneButtonsNeedTheLicence()
    {
        // Dinosaurs is marked online with a target scene; Year gets only a version name, so
        // isOnline and sceneName keep their defaults.
        Button online = null, later = null;
        Scene(SceneName.AR_Home, () =>
        {
            Messages messages = Add<Messages>("Messages");
            messages.text = Add<Text>("MessageText");
            messages.mesPanel = Obj("MessagePanel", null, false);
            online = Add<Button>("Dinosaurs");
            Obj("lock", online.transform, false);
            AR_HomeScene_ButtonState state = online.gameObject.AddComponent<AR_HomeScene_ButtonState>();
            state.isOnline = true;
            state.versionName = VersionName.Dinosaurs;
            state.sceneName = SceneName.AR_Dinosaurs;
            later = Add<Button>("Year");
            Obj("lock", later.transform, false);
            later.gameObject.AddComponent<AR_HomeScene_ButtonState>().versionName = VersionName.Year;
        });
        LoadingScene(SceneName.AR_Dinosaurs);
        EngineHost.Step();
        // No licence is stored after the reset, so after the first Step the lock child, which was
        // built inactive, is active.
        Assert.True(online.transform.Find("lock").gameObject.activeSelf);

        // The test adds no listener, so the click runs through the button's own component: each
        // button shows its own message and the scene stays AR_Home.
        online.onClick.Invoke();
        EngineHost.Step();
        Assert.Equal("尚未授权,请返回首页软件授权处验证!", GameObject.Find("MessageText").GetComponent<Text>().text);
        later.onClick.Invoke();
        EngineHost.Step();
        Assert.Equal("敬请期待！", GameObject.Find("MessageText").GetComponent<Text>().text);
        Assert.Equal(SceneName.AR_Home, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

        // Behind the check: the button's own load, with the loading panel.
        Add<LoadingPanel>("LoadingPanel").panel = Obj("Loading", null, false);
        online.GetComponent<AR_HomeScene_ButtonState>().ChooseScene();
        EngineHost.Step();
        Assert.True(GameObject.Find("Loading").activeSelf);
        // After 0.2 seconds the direct ChooseScene has switched to the button's sceneName.
        EngineHost.Run(0.2f);
        Assert.Equal(SceneName.AR_Dinosaurs, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
}
