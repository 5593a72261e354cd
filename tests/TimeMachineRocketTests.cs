/*
 * Drives two AR scenes built in code, with components wired by assigning their public fields. In
 * the first, tapping a model's parts through the main camera shows an effect, sets animator flags,
 * switches audio clips and types a title and content into a panel. In the second, a rocket counts
 * down through sprites and audio, takes off, and is reset by the close button. Engine time is
 * advanced with EngineHost.Run.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The time machine's parts explained and the rocket launch.
public class TimeMachineRocketTests : GameTest
{
    /// <summary>
    /// Loads the audio clip named all; the rocket test checks the countdown audio's clip name
    /// against it.
    /// </summary>
    private static AudioClip Clip()
    {
        return ResourceLoader.LoadAudio("Audio/Spaces/Rocket/all");
    }

    /// <summary>
    /// Builds a tappable part: a BoxCollider for the tap to hit, a world position, a
    /// PointTextContent linked to the manager and title, and an ActiveGameObject that shows the
    /// effect object.
    /// </summary>
    private static GameObject Part(string name, Title tt, FT2000Manager ft, Vector3 at, GameObject fx)
    {
        GameObject go = Add<BoxCollider>(name).gameObject;
        go.transform.position = at;
        PointTextContent p = go.AddComponent<PointTextContent>();
        p.ftManager = ft;
        p.tt = tt;
        go.AddComponent<ActiveGameObject>().obj = fx;
        return go;
    }

    /// <summary>
    /// Converts a world point through Camera.main, so the scene needs a camera tagged MainCamera;
    /// the Step between down and up gives a frame in which the button is held.
    /// </summary>
    private static void Tap(Vector3 world)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(world);
        EngineHost.MouseDown(new Vector2(p.x, p.y));
        EngineHost.Step();
        EngineHost.MouseUp(new Vector2(p.x, p.y));
    }

    [Fact]
    public void TappedPartsShowAnimateAndTypeTheirText()
    {
        FT2000Manager ft = null;
        SetTitleContent tc = null;
        GameObject gunFx = null, radarFx = null;
        FT2000Audio gunAudio = null;
        Scene("FT2000", () =>
        {
            Camera cam = Add<Camera>("Main Camera");
            cam.gameObject.tag = "MainCamera";
            // At z -10 the camera faces the origin, where both parts, at x 0 and x 3, are in view.
            cam.transform.position = new Vector3(0, 0, -10);
            ft = Add<FT2000Manager>("FT2000");
            ft.gameObject.AddComponent<FT2000AutoRotate>();
            // The model starts at yaw 90, yet its yaw is later expected to equal 2 times
            // Time.time, so FT2000AutoRotate sets the angle from elapsed time rather than adding
            // to the start.
            ft.transform.rotation = Quaternion.Euler(0, 90, 0);
            ft.an01 = Obj("an01", ft.transform);
            ft.an02 = Obj("an02", ft.transform);
            ft.scanning = Obj("scanning", ft.transform);
            ft.foo = Obj("foo", ft.transform);
            Add<TextMesh>("Label", ft.transform).gameObject.AddComponent<SetFT2000Text>();
            tc = Add<RectTransform>("Panel", null, false).gameObject.AddComponent<SetTitleContent>();
            tc.title = Add<Text>("Title", tc.transform);
            tc.content = Add<Text>("Content", tc.transform);
            ft.tc = tc;
            gunFx = Add<Animator>("GunFx", null, false).gameObject;
            radarFx = Obj("RadarFx", null, false);
            gunAudio = Part("gun", Title.gun, ft, Vector3.zero, gunFx).AddComponent<FT2000Audio>();
            gunAudio.start = Clip();
            // back is an Instantiate copy, so the clip checks can tell the two clips apart by
            // reference.
            gunAudio.back = Object.Instantiate(gunAudio.start);
            Part("radar", Title.radar, ft, new Vector3(3, 0, 0), radarFx);
        });
        EngineHost.Step();
        Assert.Equal("白垩纪 山东•诸城", GameObject.Find("Label").GetComponent<TextMesh>().text);

        Tap(Vector3.zero);
        Assert.True(gunFx.activeSelf && tc.gameObject.activeSelf);
        Assert.False(radarFx.activeSelf);
        Assert.True(gunFx.GetComponent<Animator>().GetBool("enter"));
        AudioSource source = gunAudio.GetComponent<AudioSource>();
        Assert.True(source.clip == gunAudio.start && source.isPlaying);
        // The title is still empty at 1 second and set by 2.2 seconds. The content is then typed
        // in gradually, 1 to 40 characters shown at first and complete 5 seconds later.
        EngineHost.Run(1f);
        Assert.Equal("", tc.title.text);
        EngineHost.Run(1.2f);
        Assert.Equal("量子加能激光炮", tc.title.text);
        Assert.InRange(tc.content.text.Length, 1, 40);
        EngineHost.Run(5f);
        Assert.StartsWith("用高能激光对远距离目标", tc.content.text);
        Assert.EndsWith("发挥独特作用。", tc.content.text);

        // A second tap on the same part clears enter and plays back, while the effect stays active
        // and the title is unchanged.
        Tap(Vector3.zero);
        Assert.False(gunFx.GetComponent<Animator>().GetBool("enter"));
        Assert.True(source.clip == gunAudio.back && source.isPlaying && gunFx.activeSelf);
        Assert.Equal("量子加能激光炮", tc.title.text);

        // Tapping another part clears the title and shows its own after 1.05 seconds.
        Tap(new Vector3(3, 0, 0));
        Assert.True(radarFx.activeSelf);
        Assert.Equal("", tc.title.text);
        EngineHost.Run(1.05f);
        Assert.Equal("全息雷达扫描仪", tc.title.text);
        Assert.Equal(2f * Time.time, ft.transform.localEulerAngles.y, 1);

        // Hiding the panel clears both texts, and a later tap shows it again; disabling the model
        // hides an01 and foo.
        tc.gameObject.SetActive(false);
        Assert.Equal("", tc.title.text + tc.content.text);
        Tap(new Vector3(3, 0, 0));
        Assert.True(tc.gameObject.activeSelf);
        ft.gameObject.SetActive(false);
        Assert.False(ft.an01.activeSelf || ft.foo.activeSelf);
    }

    [Fact]
    public void RocketCountsDownLaunchesAndResets()
    {
        Space_RocketController ctl = null;
        CountDown cd = null;
        Space_TuTuLe pad = null;
        GameObject model = null, close = null;
        var nums = new Sprite[5];
        // Five sprites of different widths, so each countdown frame is a distinct object.
        for (int i = 0; i < 5; i++) { nums[i] = Sprite.Create(new Texture2D(10 + i, 20, TextureFormat.RGBA32, false), new Rect(0, 0, 10 + i, 20), Vector2.zero); }
        Scene("Rocket", () =>
        {
            ARManager ar = Add<ARManager>("ARManager");
            ar.button_Close = close = Add<Button>("Close").gameObject;
            Messages msg = Add<Messages>("Messages");
            msg.text = Add<Text>("MsgText");
            msg.mesPanel = Obj("MsgPanel", null, false);
            model = Obj("RocketModel");
            cd = Add<Image>("CountDown", null, false).gameObject.AddComponent<CountDown>();
            cd.nums = nums;
            cd.num = cd.gameObject;
            cd.rocketObj = model;
            cd.rocketAudio = Add<AudioSource>("RocketAudio");
            ctl = Add<Space_RocketController>("Rocket");
            cd.rocket = ctl;
            ctl.countDown = cd.gameObject;
            ctl.anim = Add<Animator>("Anim");
            ctl.theFire = Obj("Fire");
            ctl.smoke = Obj("Smoke");
            ctl.hand = Obj("Hand");
            ctl.rocket = Add<Space_Rocket>("RocketFly");
            ctl.rocket.fireBtn = Obj("FireBtn", null, false);
            pad = Add<Space_TuTuLe>("Pad");
            pad.smoke = Obj("PadSmoke");
            pad.fire = Obj("PadFire");
            pad.aim = Add<Animator>("PadAnim");
            pad.audios = Add<AudioSource>("PadAudio");
            pad.audios.clip = Clip();
        });
        EngineHost.Step();
        Assert.False(ctl.smoke.activeSelf || cd.gameObject.activeSelf || pad.fire.activeSelf);
        ctl.rocket.ShowFireBtn();
        Assert.True(ctl.rocket.fireBtn.activeSelf);

        // Fire hides the hand, shows the first sprite and plays the clip named all. Sprite 1 is
        // shown by 1.3 seconds and sprite 4 by 4.9, and by 7.5 seconds takeoff, smoke and fire are
        // on while the countdown and its audio have stopped.
        ctl.Fire();
        Image img = cd.GetComponent<Image>();
        Assert.False(ctl.hand.activeSelf);
        Assert.Same(nums[0], img.sprite);
        Assert.True(cd.rocketAudio.clip.name == "all" && cd.rocketAudio.isPlaying);
        EngineHost.Run(1.3f);
        Assert.Same(nums[1], img.sprite);
        EngineHost.Run(3.6f);
        Assert.Same(nums[4], img.sprite);
        Assert.False(ctl.anim.GetBool("takeoff") || ctl.smoke.activeSelf);
        EngineHost.Run(2.6f);
        Assert.True(ctl.anim.GetBool("takeoff") && ctl.smoke.activeSelf && ctl.theFire.activeSelf);
        Assert.False(cd.gameObject.activeSelf || cd.rocketAudio.isPlaying);

        // The close button resets the launch: takeoff, smoke and fire are all off after one Step.
        EngineHost.ClickUI(close);
        EngineHost.Step();
        Assert.False(ctl.anim.GetBool("takeoff") || ctl.smoke.activeSelf || ctl.theFire.activeSelf);

        ctl.Fire();
        // The model is hidden right after Fire, and one Step later the countdown is inactive.
        model.SetActive(false);
        EngineHost.Step();
        Assert.False(cd.gameObject.activeSelf);

        pad.TheStart();
        Assert.True(pad.fire.activeSelf && pad.smoke.activeSelf && pad.aim.GetBool("fire") && pad.audios.isPlaying);
        // Msg shows the message panel with its text after one Step.
        Add<CaiHuiKa_SpaceEvent>("Event").Msg();
        EngineHost.Step();
        Assert.True(GameObject.Find("MsgPanel").activeSelf);
        Assert.Equal("发射完毕！", GameObject.Find("MsgText").GetComponent<Text>().text);
    }
}
