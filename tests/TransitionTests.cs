/*
 * Checks the home carousel's layout and drag response, then the fade-out, loading-bar and direct
 * scene loads. Each test builds scenes with Scene, advances simulated time with EngineHost, and
 * reads positions, alpha, volume and the active scene name at chosen moments. Fader builds the
 * camera fade shared by the two load tests, writing its private fade image by reflection. It can
 * also add a loading manager whose slider drives a percent text. The checks depend on elapsed
 * simulated time, so changing any Run duration shifts what each one sees.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The home carousel and scene transitions.
public class TransitionTests : GameTest
{
    [Fact]
    public void CarouselLaysOutItemsAndDragMovesThem()
    {
        UI_Control_ScrollFlow flow = null;
        Scene(HomeScene.Name, () =>
        {
            flow = Add<UI_Control_ScrollFlow>("ScrollFlow");
            for (int i = 0; i < 3; i++)
            {
                // Each item gets an Image and a child named lock. The drag checks read both
                // alphas, so the lock child must exist under every item.
                Add<Image>("Item" + i, flow.transform).gameObject.AddComponent<UI_Control_ScrollFlow_Item>();
                Add<Image>("lock", flow.transform.GetChild(i));
            }
            Add<testrefsh>("Refresh")._ScrollFlow = flow;
        });
        // One Step is enough for layout: item 0 sits at x 0, and item 1 at x 300 with alpha 0.3
        // and scale 0.6.
        EngineHost.Step();
        Transform second = flow.transform.GetChild(1);
        Assert.Equal(0f, flow.transform.GetChild(0).localPosition.x);
        Assert.Equal(300f, second.localPosition.x);
        Assert.Equal(0.3f, second.GetComponent<Image>().color.a, 3);
        Assert.Equal(0.6f, second.localScale.x, 3);

        // A drag of -150, half the 300 spacing, shifts every item by -150: item 1 goes from 300 to
        // 150 and item 0 from 0 to -150. Item 1's alpha rises to 0.65 and its scale to 0.8, and
        // its lock child's alpha matches the parent's.
        EngineHost.DragUI(flow.gameObject, new Vector2(-150f, 0f));
        Assert.Equal(150f, second.localPosition.x, 3);
        Assert.Equal(0.65f, second.GetComponent<Image>().color.a, 3);
        Assert.Equal(0.65f, second.Find("lock").GetComponent<Image>().color.a, 3);
        Assert.Equal(0.8f, second.localScale.x, 3);
        Assert.Equal(-150f, flow.transform.GetChild(0).localPosition.x, 3);
    }

    private static CameraFadeToLoadScene Fader(bool withLoader)
    {
        GameObject camera = Obj("VRCamera");
        camera.tag = "VRCameraController";
        CameraFadeToLoadScene fade = camera.AddComponent<CameraFadeToLoadScene>();
        // m_FadeImage is private. If it is renamed, GetField returns null and SetValue throws,
        // which fails every test built on Fader.
        typeof(CameraFadeToLoadScene).GetField("m_FadeImage", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(fade, Add<Image>("FadeImage"));
        AudioSource music = Add<AudioSource>("Music");
        music.volume = 0.8f;
        music.gameObject.AddComponent<AudioFade>();
        if (withLoader)
        {
            LoadSceneManager loader = Add<LoadSceneManager>("Loader");
            loader.loaingImg = Add<Image>("LoadingImage");
            loader.loadingAnimator = Add<Slider>("Bar");
            Text_GetLoadingPercent percent = loader.loadingAnimator.gameObject.AddComponent<Text_GetLoadingPercent>();
            percent.m_text = Add<Text>("Percent");
            // The listener refreshes the percent text on every slider change. The later check that
            // the text equals the truncated bar value relies on this.
            loader.loadingAnimator.onValueChanged.AddListener(v => percent.SetPercentText());
        }
        return fade;
    }

    [Fact]
    public void FadesThenLoadsThroughTheLoadingBar()
    {
        CameraFadeToLoadScene fade = null;
        Scene(SceneName.VR_Spaces_Home, () => fade = Fader(true));
        EngineHost.RegisterScene(SceneName.VR_Dinosaurs_Lab, () => Obj("Lab"));
        Image image = GameObject.Find("FadeImage").GetComponent<Image>();
        EngineHost.Step();
        Assert.Equal(1f, image.color.a, 2);
        EngineHost.Run(2.2f);
        Assert.Equal(0f, image.color.a, 2);

        fade.FadeOutToLoadScene(SceneName.VR_Dinosaurs_Lab);
        EngineHost.Run(1f);
        // The expected volume is 0.8 × (1 − 0.98 / 1.6) = 0.8 × 0.3875 = 0.31, which reads as a
        // linear drop from 0.8 over 1.6 s, taken 0.98 s in. Precision 1 compares only to one
        // decimal.
        Assert.Equal(0.8f * (1f - 0.98f / 1.6f), GameObject.Find("Music").GetComponent<AudioSource>().volume, 1);
        EngineHost.Run(1.3f);
        Assert.Equal(1f, image.color.a, 2);
        Image loading = GameObject.Find("LoadingImage").GetComponent<Image>();
        Assert.Equal("Dinosaurs", loading.sprite.name);
        Assert.Equal(new Vector2(16, 9), loading.rectTransform.sizeDelta);

        EngineHost.Run(2f);
        Slider bar = GameObject.Find("Bar").GetComponent<Slider>();
        Assert.InRange(bar.value, 0.4f, 0.5f);
        // The cast truncates, so a bar value of 0.457 must show 45%, not 46%.
        Assert.Equal((int)(bar.value * 100) + "%", GameObject.Find("Percent").GetComponent<Text>().text);
        // At 4.3 s after the fade began, the home scene is still active. The lab becomes active
        // only within the following 3 s.
        Assert.Equal(SceneName.VR_Spaces_Home, SceneManager.GetActiveScene().name);
        EngineHost.Run(3f);
        Assert.Equal(SceneName.VR_Dinosaurs_Lab, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void DirectLoadsBackKeyAndLoadSceneButtons()
    {
        LoadScene buttons = null;
        Scene(SceneName.VR_Spaces_Home, () =>
        {
            buttons = Add<LoadScene>("Buttons");
            buttons.cameraFadeToLoadScene = Fader(false);
            Messages messages = Add<Messages>("Messages");
            messages.text = Add<Text>("MessageText");
            messages.mesPanel = Obj("MessagePanel", null, false);
        });
        EngineHost.RegisterScene(SceneName.VR_Spaces_Lab, () => Obj("Lab"));
        EngineHost.RegisterScene(HomeScene.Name, () => Obj("Home"));
        EngineHost.Step();
        buttons.ChangeScene();
        EngineHost.Step();
        Assert.Equal("发射完毕!", GameObject.Find("MessageText").GetComponent<Text>().text);

        buttons.Return(SceneName.VR_Spaces_Lab);
        EngineHost.Run(2.3f);
        Assert.Equal(SceneName.VR_Spaces_Lab, SceneManager.GetActiveScene().name);

        // The earlier load replaced the home scene, so it is rebuilt with a fresh fader before the
        // Escape check.
        Scene(SceneName.VR_Spaces_Home, () => Fader(false));
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.ReleaseKey(KeyCode.Escape);
        EngineHost.Run(0.1f);
        Assert.Equal(HomeScene.Name, SceneManager.GetActiveScene().name);
    }
}
