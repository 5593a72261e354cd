/*
 * Covers small scene behaviours: sound objects that follow an emitter or stay in place, and
 * components that copy or invert their owner's active state. It also covers timed self-hiding,
 * motion and time-scale components, material texture swaps, a recursive child lookup, and battery
 * and network readouts. Most tests add components straight into the current scene without Scene.
 * EngineHost.Run advances simulated time so timers and per-frame updates fire, while Step runs a
 * single frame.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Scene utility behaviours: sound, showing and hiding, motion, rendering, lookups, device.
public class UtilityTests : GameTest
{
    [Fact]
    public void SoundObjectsFollowOrStandAndGoAfterTheClip()
    {
        // The clip is 7.4 s long. The later 7.2 s and 0.3 s runs straddle its end, so the test
        // sees the sound objects alive just before and gone just after.
        AudioClip clip = ResourceLoader.LoadAudio("Audio/Spaces/Rocket/all");
        Assert.Equal(7.4f, clip.length, 2);
        AudioManager am = Add<AudioManager>("AudioManager");
        GameObject emitter = Obj("Emitter");
        // Playing against a transform returns a source that tracks the emitter as it moves, and
        // the given 0.5 becomes its volume. Playing at a position returns a source that stays
        // there with no parent.
        AudioSource follow = am.Play(clip, emitter.transform, 0.5f);
        AudioSource still = am.Play(clip, new Vector3(0, 1, 0));
        emitter.transform.position = new Vector3(5, 0, 0);
        Assert.Equal(new Vector3(5, 0, 0), follow.transform.position);
        Assert.Equal(new Vector3(0, 1, 0), still.transform.position);
        Assert.True(follow.isPlaying && still.isPlaying && follow.volume == 0.5f && still.transform.parent == null);

        ButtonAudioPlay button = Add<ButtonAudioPlay>("Button");
        button.audioClip = clip;
        EngineHost.Step();
        EngineHost.ClickUI(button.gameObject);
        Assert.True(GameObject.Find("AudioMain").GetComponent<AudioSource>().isPlaying);
        // The click plays through an object named AudioMain, whose AudioPlayOneShot is the same
        // object as the static Instance.
        Assert.Same(AudioPlayOneShot.Instance, GameObject.Find("AudioMain").GetComponent<AudioPlayOneShot>());
        EngineHost.Run(7.2f);
        // Unity overloads bool and == for destroyed objects. True here means both still exist at
        // 7.2 s; == null after 7.5 s means both were destroyed.
        Assert.True(follow && still);
        EngineHost.Run(0.3f);
        Assert.True(follow == null && still == null);
        Assert.False(GameObject.Find("AudioMain").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void ShowingAndHidingFollowTheOwner()
    {
        AutoEnableGameObject auto = null;
        DisableGameObject dis = null;
        EnableUIOnly only = null;
        InstantiateObject spawner = null;
        Scene("S", () =>
        {
            auto = Add<AutoEnableGameObject>("Auto");
            auto.go = Obj("AutoTarget", null, false);
            dis = Add<DisableGameObject>("Dis");
            dis.obj = Obj("DisTarget");
            only = Add<EnableUIOnly>("Only");
            only.UI_Obecjt = Obj("OnlyUI", null, false);
            Add<SecUI>("Sec");
            spawner = Add<InstantiateObject>("Spawner", null, false);
            spawner.transform.position = new Vector3(1, 0, 0);
            spawner.obj = EngineHost.MakePrefab("Prefabs/Thing");
        });
        // After one Step, the two enabling components have their targets shown and
        // DisableGameObject has its target hidden. Deactivating each owner then reverses all
        // three.
        EngineHost.Step();
        Assert.True(auto.go.activeSelf && only.UI_Obecjt.activeSelf);
        Assert.False(dis.obj.activeSelf);
        auto.gameObject.SetActive(false);
        dis.gameObject.SetActive(false);
        only.gameObject.SetActive(false);
        Assert.False(auto.go.activeSelf || only.UI_Obecjt.activeSelf);
        Assert.True(dis.obj.activeSelf);

        GameObject sec = GameObject.Find("Sec");
        // Sec is still shown at 1.2 s and hidden by 1.4 s. After it is reactivated it is still
        // shown 1.2 s later. CloseSelf.Close then hides it at once, without waiting for a frame.
        EngineHost.Run(1.2f);
        Assert.True(sec.activeSelf);
        EngineHost.Run(0.2f);
        Assert.False(sec.activeSelf);
        sec.SetActive(true);
        EngineHost.Run(1.2f);
        Assert.True(sec.activeSelf);
        sec.AddComponent<CloseSelf>().Close();
        Assert.False(sec.activeSelf);

        // Activating the spawner produces Thing(Clone) at the spawner's own position, (1,0,0).
        spawner.gameObject.SetActive(true);
        Assert.Equal(new Vector3(1, 0, 0), GameObject.Find("Thing(Clone)").transform.position);
    }

    [Fact]
    public void MotionBehavioursMoveTurnAndScale()
    {
        Camera cam = Add<Camera>("Cam");
        cam.gameObject.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        cam.transform.rotation = Quaternion.Euler(0, 30, 0);
        Transform face = Add<FaceToCamera>("Face").transform;
        MeshRenderer look = Add<MeshRenderer>("Look");
        look.gameObject.AddComponent<LookAtCamera>();
        Transform target = Obj("Target").transform;
        target.position = new Vector3(2, 3, 4);
        Add<LerpToTaget>("Lerp").target = target;
        Add<SetTransform>("Follow").target = target;
        Transform walk = Add<DirectionTranslate>("Walk").transform;
        RotateSelf spin = Add<RotateSelf>("Spin");
        spin.speed = 90;
        testSlider sizer = Add<testSlider>("Sizer");
        sizer.cubes = Obj("Cubes").transform;
        sizer.slider = Add<Slider>("Slider");
        sizer.multiple = 2;
        SetTimeScale scale = Add<SetTimeScale>("TimeScale");
        // After one simulated second: FaceToCamera copies the camera's 30° yaw, and LookAtCamera
        // sets sorting order 3 and a forward z of -1 toward the camera on -Z. SetTransform copies
        // the target's x and z but not its y of 3, DirectionTranslate has reached z -1.8, and
        // RotateSelf at speed 90 has turned 90°.
        EngineHost.Run(1f);
        Assert.Equal(30f, face.eulerAngles.y, 2);
        Assert.Equal(3, look.sortingOrder);
        Assert.Equal(-1f, look.transform.forward.z, 3);
        Assert.Equal(new Vector3(2, 0, 4), GameObject.Find("Follow").transform.position);
        Assert.Equal(-1.8f, walk.position.z, 2);
        Assert.Equal(90f, spin.transform.localEulerAngles.y, 1);
        EngineHost.Run(1f);
        // After 2 s the lerped object is within 0.01 of (2, 2.5, 4), so its y ends at 2.5 rather
        // than the target's 3.
        Assert.True(Vector3.Distance(new Vector3(2, 2.5f, 4), GameObject.Find("Lerp").transform.position) < 0.01f);

        Assert.Equal(Vector3.zero, sizer.cubes.localScale);
        // With the slider at its default 0, three DoJia and one DoJian give 0.4, so each press
        // moves 0.2. Six more presses would reach 1.6, but the value stops at 1. Sliders then
        // scales the cubes to value × multiple = 2 within 0.3 s.
        for (int i = 0; i < 3; i++) { sizer.DoJia(); }
        sizer.DoJian();
        Assert.Equal(0.4f, sizer.slider.value, 4);
        for (int i = 0; i < 6; i++) { sizer.DoJia(); }
        Assert.Equal(1f, sizer.slider.value);
        sizer.Sliders();
        EngineHost.Run(0.3f);
        Assert.Equal(Vector3.one * 2, sizer.cubes.localScale);

        // A negative request is clamped to 0 in both Time.timeScale and the component's own field.
        // With time stopped, the walker's z does not change over 0.5 s.
        scale.ResetTimeScale(-2);
        EngineHost.Step();
        float z = walk.position.z;
        EngineHost.Run(0.5f);
        Assert.True(Time.timeScale == 0 && scale.timeScale == 0 && walk.position.z == z);

        RotateSelfRandom rnd = Add<RotateSelfRandom>("Random");
        rnd.min = rnd.max = 10;
        // Time scale is restored to 1 first, because at 0 nothing would rotate. Equal min and max
        // fix the random draw, so the angle after 1 s can be bounded between 16° and 18°.
        scale.ResetTimeScale(1);
        EngineHost.Run(1f);
        Assert.InRange(Quaternion.Angle(Quaternion.identity, rnd.transform.rotation), 16f, 18f);
    }

    [Fact]
    public void RenderingLookupsAndDeviceState()
    {
        SpriteRenderer sorted = Add<SpriteRenderer>("Sorted");
        sorted.gameObject.AddComponent<SortingOrder>();
        ChangeTex change = Add<ChangeTex>("Planet");
        change.mat = new Material(Shader.Find("Standard"));
        change.mat_Fade = new Material(change.mat);
        change.crust_In = new Material(change.mat);
        change.crust_Out = new Material(change.mat);
        change.albedomap = ResourceLoader.LoadTexture2D("Images/LoadingImg/Home");
        change.normalmap = new Texture2D(4, 4, TextureFormat.RGBA32, false);
        change.crust_Tex = new Texture2D(2, 2, TextureFormat.RGBA32, false);
        // ChangeTexture puts the normal map into mat_Fade's _DetailNormalMap, the albedo map onto
        // mat and crust_Out, and crust_Tex onto crust_In. The width check confirms that the loaded
        // texture has content.
        change.ChangeTexture();
        Assert.True(change.albedomap.width > 0);
        Assert.Same(change.normalmap, change.mat_Fade.GetTexture("_DetailNormalMap"));
        Assert.Same(change.albedomap, change.mat.mainTexture);
        Assert.Same(change.albedomap, change.crust_Out.mainTexture);
        Assert.Same(change.crust_Tex, change.crust_In.mainTexture);

        GameObject root = Obj("Root");
        Obj("Leaf", Obj("Branch", Obj("A", root.transform).transform).transform);
        Obj("B", root.transform);
        // GetObjectChild finds Leaf two levels below root, under Branch, so the search goes past
        // direct children. It returns null for a name that is absent.
        Assert.Equal("Branch", UIManager.GetInstance().GetObjectChild(root, "Leaf").transform.parent.name);
        Assert.Null(UIManager.GetInstance().GetObjectChild(root, "None"));

        GetButtery battery = Add<GetButtery>("Battery");
        battery.text = Add<TextMesh>("BatteryText");
        battery.butterySp = Add<SpriteRenderer>("BatterySprite");
        Add<InternetReachability>("Net");
        EngineHost.Step();
        Assert.Equal(-1, sorted.sortingOrder);
        string file = "/sys/class/power_supply/battery/capacity";
        // The test applies the same rule as the readout: the capacity file's number when the file
        // exists, else 100. int.Parse accepts surrounding whitespace such as a trailing newline.
        int level = File.Exists(file) ? int.Parse(File.ReadAllText(file)) : 100;
        Assert.Equal(level + "%", battery.text.text);
        // Sprite width is level × 8.5 / 100 with a floor of 0.5: 100% gives 8.5, while 5% gives
        // 0.425, which is raised to 0.5.
        Assert.Equal(Mathf.Max(0.5f, level * 8.5f / 100f), battery.butterySp.transform.localScale.x, 4);
        EngineHost.Step();
        // Each Step logs one line for the current reachability: wifi at the host's starting
        // setting, a separate line for carrier data, and else for no network.
        Assert.Equal("wifi", EngineHost.LogLines[EngineHost.LogLines.Length - 1]);
        EngineHost.SetInternetReachability(NetworkReachability.ReachableViaCarrierDataNetwork);
        EngineHost.Step();
        Assert.Equal("移动", EngineHost.LogLines[EngineHost.LogLines.Length - 1]);
        EngineHost.SetInternetReachability(NetworkReachability.NotReachable);
        EngineHost.Step();
        Assert.Equal("else", EngineHost.LogLines[EngineHost.LogLines.Length - 1]);
    }
}
