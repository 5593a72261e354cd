/*
 * Builds the VR solar system, planet-facts and dinosaur-lab scenes and drives them through head
 * direction, gaze Enter and Exit, taps and direct calls. It checks scale, tint, transforms, energy
 * and which scene becomes active. SolarSystem and Facts are builders passed to Scene, so every
 * rebuild starts from the same layout. Static Spaces_StarInfoManager fields and PlayerPrefs carry
 * values between scenes. Private fields are set and read by reflection using the Private flags.
 */
using System.Reflection;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vectrosity;
using Xunit;

// The VR solar system chosen by gaze, VR planet facts and the VR dinosaur lab.
public class VrTests : GameTest
{
    private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

    private static CameraFadeToLoadScene Fade(GameObject camera)
    {
        CameraFadeToLoadScene fade = camera.AddComponent<CameraFadeToLoadScene>();
        typeof(CameraFadeToLoadScene).GetField("m_FadeImage", Private).SetValue(fade, Add<Image>("FadeImage"));
        return fade;
    }

    // The head camera at the origin looks down +Z; the gaze module follows it.
    private static CommonGazeInputModule Gaze(Transform rig)
    {
        // Passing null for rig puts the head camera at the scene root.
        Add<Camera>("Head", rig).gameObject.tag = "MainCamera";
        return Add<CommonGazeInputModule>("EventSystem");
    }

    private static void Tap()
    {
        // The press and release fall on separate frames at one fixed screen point, with a Step
        // after each.
        EngineHost.MouseDown(new Vector2(960, 540));
        EngineHost.Step();
        EngineHost.MouseUp(new Vector2(960, 540));
        EngineHost.Step();
    }

    private static void SolarSystem()
    {
        GameObject rig = Obj("VRCamera");
        rig.AddComponent<Animator>();
        CameraFadeToLoadScene fade = Fade(rig);
        // The camera-animation component holds the gaze module. The test sees gaze off after the
        // first frame, and on with the rig's Animator off by 1.2 s.
        rig.AddComponent<Spaces_SetCameraAnimationTime>().input = Gaze(rig.transform);
        Add<Spaces_VRManager>("VRManager").mainVRCamera = rig.transform;
        Add<ChangeTest>("ChangeTest").mojing = Add<MojingVRHead>("Mojing");
        GameObject orbits = Obj("OrbitLine");
        orbits.tag = "OrbitLine";
        // The orbit fader starts disabled. The test enables it only after checking the line built
        // under OrbitLine.
        orbits.AddComponent<Spaces_OrbitLineFader>().enabled = false;
        Transform system = Obj("SolarSystem").transform;
        Transform earth = Add<BoxCollider>("Earth", system).transform;
        // Earth is 10 ahead on +Z, where the head looks. The stone is 5 along +X, reached by
        // turning the head 90°.
        earth.position = new Vector3(0, 0, 10);
        earth.gameObject.AddComponent<Spaces_StarEvent>();
        earth.gameObject.AddComponent<Spaces_DrawCircleLine>();
        Transform stone = Add<BoxCollider>("Stone", system).transform;
        stone.position = new Vector3(5, 0, 0);
        stone.gameObject.AddComponent<Spaces_StoneCollider>().render = Add<SpriteRenderer>("Render", stone).gameObject;
        Add<LoadScene>("Buttons").cameraFadeToLoadScene = fade;
    }

    private static string Active
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    [Fact]
    public void GazeGrowsPlanetsTintsStonesAndTapsFlyIntoTheirScenes()
    {
        Scene(SceneName.VR_Spaces_Home, SolarSystem);
        foreach (string name in new[] { SceneName.VR_Spaces_Infos, SceneName.VR_Spaces_Stone, SceneName.AR_Spaces })
        {
            EngineHost.RegisterScene(name, () => Obj("Next"));
        }
        EngineHost.Step();
        CommonGazeInputModule gaze = GameObject.Find("EventSystem").GetComponent<CommonGazeInputModule>();
        Assert.False(gaze.enabled);
        Assert.False(Object.FindObjectOfType<MojingVRHead>().VRModeEnabled);
        Assert.True(Logged("Mojing VR mode off"));

        Transform earth = GameObject.Find("Earth").transform, orbits = GameObject.Find("OrbitLine").transform;
        // The line is a private field. It must have 150 points, each 10 from the origin (Earth's
        // distance), and must be parented under OrbitLine.
        VectorLine line = (VectorLine)typeof(Spaces_DrawCircleLine).GetField("line", Private).GetValue(earth.GetComponent<Spaces_DrawCircleLine>());
        Assert.Equal(150, line.points3.Count);
        Assert.All(line.points3, p => Assert.Equal(10f, p.magnitude, 3));
        Assert.Equal(orbits, line.rectTransform.parent);
        orbits.GetComponent<Spaces_OrbitLineFader>().enabled = true;

        // By 1.2 s gaze has taken over from the intro, and resting gaze on Earth grows it to 1.35.
        EngineHost.Run(1.2f);
        Assert.False(GameObject.Find("VRCamera").GetComponent<Animator>().enabled);
        Assert.True(gaze.enabled);
        Assert.Equal(1.35f, earth.localScale.x, 3);

        // Turning the head to +X moves gaze to the stone. Earth returns to scale 1 and the stone's
        // sprite drops to alpha 0.25.
        Camera.main.transform.rotation = Quaternion.Euler(0, 90, 0);
        EngineHost.Run(2f);
        Assert.Equal(1f, earth.localScale.x, 3);
        Spaces_StarEvent star = earth.GetComponent<Spaces_StarEvent>();
        // Three Enter and Exit pairs 0.03 s apart, followed by 0.2 s, leave Earth at 1, so rapid
        // flicker does not leave it grown.
        for (int i = 0; i < 3; i++) { star.Enter(); EngineHost.Step(0.03f); star.Exit(); EngineHost.Step(0.03f); }
        EngineHost.Run(0.2f);
        Assert.Equal(1f, earth.localScale.x, 3);
        Assert.Equal(0.25f, GameObject.Find("Render").GetComponent<SpriteRenderer>().color.a, 3);
        // The fader has by now brought the orbit line's first child to alpha 0.3.
        Assert.Equal(0.3f, orbits.GetChild(0).GetComponent<Renderer>().material.color.a, 3);

        // A tap while gazing at the stone detaches it at once, and the stone scene loads within
        // 3.2 s.
        Tap();
        Assert.Null(GameObject.Find("Stone").transform.parent);
        EngineHost.Run(3.2f);
        Assert.Equal(SceneName.VR_Spaces_Stone, Active);

        Scene(SceneName.VR_Spaces_Home, SolarSystem);
        EngineHost.Run(1.2f);
        // In the rebuilt scene gaze is back on Earth. The tap stores its name in the static
        // starName, detaches it and disables its collider. The camera flies to about z 7 by 2.9 s,
        // and the facts scene loads by 3.2 s.
        Tap();
        earth = GameObject.Find("Earth").transform;
        Assert.Equal("Earth", Spaces_StarInfoManager.starName);
        Assert.Null(earth.parent);
        Assert.False(earth.GetComponent<Collider>().enabled);
        EngineHost.Run(2.9f);
        Assert.Equal(7f, GameObject.Find("VRCamera").transform.position.z, 1);
        EngineHost.Run(0.3f);
        Assert.Equal(SceneName.VR_Spaces_Infos, Active);

        Scene(SceneName.VR_Spaces_Home, SolarSystem);
        // Exit fades to the AR scene within 2.3 s.
        Object.FindObjectOfType<LoadScene>().Exit();
        EngineHost.Run(2.3f);
        Assert.Equal(SceneName.AR_Spaces, Active);
    }

    private static void Facts()
    {
        Spaces_StarInfoManager info = Add<Spaces_StarInfoManager>("Infos");
        info.text_knowledge = Add<Text>("Knowledge");
        info.eneryParent = Obj("Energy").transform;
        for (int i = 0; i < 10; i++)
        {
            Obj("Icon", info.eneryParent);
        }
        info.starParent = Obj("Stars").transform;
        info.assistant = Obj("Assistant");
        info.mediaPlayer = Add<MediaPlayer>("Player");
        // The gaze module starts disabled here. The test enables it only before tapping the point
        // 3 ahead at (0,0,3).
        Gaze(null).enabled = false;
        Spaces_PointEvent point = Add<BoxCollider>("Point").gameObject.AddComponent<Spaces_PointEvent>();
        point.transform.position = new Vector3(0, 0, 3);
        point.path = "Movies/Spaces/StartInfo/taiyangxi.mp4";
        Add<Spaces_TouchRotate>("Model");
        // The GUI starts at zero scale, which Show toggles.
        Add<Spaces_AssistantGUI>("GUI").transform.localScale = Vector3.zero;
    }

    [Fact]
    public void PlanetFactsSpendEnergyShowThePlanetAndFlyTheAssistantToAPoint()
    {
        // starName is static and must be set before the scene is built. The test then finds a
        // clone of the matching prefab under starParent.
        Spaces_StarInfoManager.starName = "Earth";
        GameObject prefab = EngineHost.MakePrefab("Prefabs/Spaces/Stars/Earth");
        prefab.transform.position = new Vector3(2, 0, 6);
        prefab.AddComponent<BoxCollider>();
        prefab.AddComponent<Spaces_TouchRotate2>();
        Scene(SceneName.VR_Spaces_Infos, Facts);
        EngineHost.Step();
        Spaces_StarInfoManager info = Spaces_StarInfoManager.instance;
        // Energy reads 9, the first of the ten icons is hidden, and the second stays shown.
        Assert.Equal(9, Spaces_StarInfoManager.GetEnergy());
        Assert.False(info.eneryParent.GetChild(0).gameObject.activeSelf);
        Assert.True(info.eneryParent.GetChild(1).gameObject.activeSelf);
        Transform planet = info.starParent.GetChild(0);
        Assert.Equal("Earth(Clone)", planet.name);
        Assert.StartsWith("地球", info.text_knowledge.text);

        info.DoRotate(true);
        EngineHost.Run(0.7f);
        // DoRotate turns the star parent 30° in 0.7 s. DeltaAngle maps 360 to 0, so the way back
        // compares as 0 whatever the wrap.
        Assert.Equal(30f, info.starParent.eulerAngles.y, 2);
        info.DoRotate(false);
        EngineHost.Run(0.7f);
        Assert.Equal(0f, Mathf.DeltaAngle(0f, info.starParent.eulerAngles.y), 2);

        Transform model = GameObject.Find("Model").transform;
        float p0 = planet.eulerAngles.y, m0 = model.eulerAngles.y;
        Vector2 at = Camera.main.WorldToScreenPoint(planet.position);
        // A 0.2 s drag with mouse X at -1 turns the planet about 28.9° and the model about 9°.
        // After release the model keeps turning, -10° over the next second, while the planet moves
        // by between 0 and -10°.
        EngineHost.MouseDown(at);
        EngineHost.SetMouseAxes(-1f, 0f);
        EngineHost.Run(0.2f);
        EngineHost.MouseUp(at);
        EngineHost.SetMouseAxes(0f, 0f);
        EngineHost.Step();
        Assert.Equal(28.9f, Mathf.DeltaAngle(p0, planet.eulerAngles.y), 1);
        Assert.Equal(9f, Mathf.DeltaAngle(m0, model.eulerAngles.y), 0);
        p0 = planet.eulerAngles.y;
        m0 = model.eulerAngles.y;
        EngineHost.Run(1f);
        Assert.Equal(-10f, Mathf.DeltaAngle(m0, model.eulerAngles.y), 1);
        Assert.InRange(Mathf.DeltaAngle(p0, planet.eulerAngles.y), -10f, 0f);

        GameObject.Find("EventSystem").GetComponent<CommonGazeInputModule>().enabled = true;
        EngineHost.Step();
        // With gaze enabled, the tap reaches the point. The assistant is mid-scale after 1 s, and
        // by 2.3 s the film plays and the assistant sits at an exact position. By 7.4 s it is full
        // size at z -2.357.
        Tap();
        EngineHost.Run(1f);
        Assert.InRange(info.assistant.transform.localScale.x, 0.01f, 0.9f);
        EngineHost.Run(1.3f);
        Assert.True(info.mediaPlayer.Control.IsPlaying());
        // Assert.Equal on Vector3 goes through Equals, which compares components exactly rather
        // than with the tolerance of ==. Any change in frame timing therefore breaks this value.
        Assert.Equal(new Vector3(0.4285603f, -0.1471621f, 1.502153f), info.assistant.transform.position);
        EngineHost.Run(5.1f);
        Assert.Equal(1f, info.assistant.transform.localScale.x, 3);
        Assert.Equal(-2.357f, info.assistant.transform.position.z, 3);

        Spaces_AssistantGUI gui = Object.FindObjectOfType<Spaces_AssistantGUI>();
        // Each Show flips the GUI between zero and full scale within 0.3 s.
        gui.Show();
        EngineHost.Run(0.3f);
        Assert.Equal(Vector3.one, gui.transform.localScale);
        gui.Show();
        EngineHost.Run(0.3f);
        Assert.Equal(Vector3.zero, gui.transform.localScale);

        // With stored energy 0, the rebuilt manager reports 0 and no active icon is left. The
        // parameterless GetComponentsInChildren skips inactive objects, so it returns only the
        // parent.
        PlayerPrefs.SetInt("Spaces_Energy", 0);
        Scene(SceneName.VR_Spaces_Infos, Facts);
        EngineHost.Step();
        Assert.Equal(0, Spaces_StarInfoManager.GetEnergy());
        Assert.Single(Spaces_StarInfoManager.instance.eneryParent.GetComponentsInChildren<Transform>());
    }

    [Fact]
    public void DinosaurLabRefusesTheMovieWithoutALicence()
    {
        Dinosaurs_LabController lab = null;
        Scene(SceneName.VR_Dinosaurs_Lab, () =>
        {
            lab = Add<Dinosaurs_LabController>("Lab");
            lab.fade = Fade(Obj("VRCamera"));
            Messages messages = Add<Messages>("Messages");
            messages.text = Add<Text>("MessageText");
            messages.mesPanel = Obj("MessagePanel", null, false);
            LoadSceneManager loader = Add<LoadSceneManager>("Loader");
            loader.loaingImg = Add<Image>("LoadingImage");
            loader.loadingAnimator = Add<Slider>("Bar");
        });
        EngineHost.RegisterScene(SceneName.VR_Dinosaurs_Movie, () => Obj("Movie"));
        EngineHost.Step();
        // Without a licence, 3 s later the message panel shows the expected text and the lab stays
        // active.
        lab.EnterMovieScene();
        EngineHost.Run(3f);
        Assert.Equal("尚未授权,请返回首页软件授权处验证!", GameObject.Find("MessageText").GetComponent<Text>().text);
        Assert.True(GameObject.Find("MessagePanel").activeSelf);
        Assert.Equal(SceneName.VR_Dinosaurs_Lab, Active);

        // Behind the check: the controller's own fade.
        lab.fade.FadeOutToLoadScene(SceneName.VR_Dinosaurs_Movie);
        // The fade alone loads the movie scene within 7 s.
        EngineHost.Run(7f);
        Assert.Equal(SceneName.VR_Dinosaurs_Movie, Active);
    }
}
