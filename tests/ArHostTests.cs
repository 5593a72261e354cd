/*
 * Drives the AR scene's scripts through the engine host and checks the state they leave behind.
 * The card test builds two image targets and reports tracker states on them by hand, then follows
 * the first-run tip, the scanning hint, the shown content, the close button and a round trip
 * through the home scene. The photo test captures a shot and checks the written PNG, the plugin
 * call and the close step. The record test clicks the record button through short, frozen,
 * over-long and interrupted recordings, then toggles the voice assistant. Scenes are built in
 * callbacks given to Scene, and Step and Run advance frames and time between assertions.
 */
using System.IO;
using cn.sharerec;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vuforia;
using Xunit;

// AR card tracking, the AR photo and AR screen recording.
public class ArHostTests : GameTest
{
    /// <summary>
    /// TRACKED is the status every test reports for a card in view; NOT_FOUND is used for a card
    /// that is lost.
    /// </summary>
    private const TrackableBehaviour.Status Found = TrackableBehaviour.Status.TRACKED;

    /// <summary>
    /// A whole mouse press at screen point (1, 1), with the button down in one frame and up in the
    /// next, so the press and the release land in separate frames.
    /// </summary>
    private static void Tap()
    {
        EngineHost.MouseDown(Vector2.one);
        EngineHost.Step();
        EngineHost.MouseUp(Vector2.one);
        EngineHost.Step();
    }

    /// <summary>
    /// Builds the message popup that Message reads back: the component, its Text named MessageText
    /// and an inactive panel.
    /// </summary>
    private static void Messages()
    {
        Messages m = Add<Messages>("Messages");
        m.text = Add<Text>("MessageText");
        m.mesPanel = Obj("MessagePanel", null, false);
    }

    private static string Message()
    {
        return GameObject.Find("MessageText").GetComponent<Text>().text;
    }

    // A card (image target) whose content, with its UI, waits hidden under it.
    private static TrackableBehaviour Card(ARManager ar, string content)
    {
        // The card sits 10 units along z. Its content is an inactive EnableUI object made under it
        // with an inactive UI object of its own. It is the card's only child, which Content
        // depends on when it reads GetChild(0).
        GameObject card = Obj("Card" + content);
        card.transform.position = new Vector3(0, 0, 10);
        card.AddComponent<DefaultTrackableEventHandler>();
        Add<EnableUI>(content, card.transform, false).UI_Obecjt = Obj(content + "UI", null, false);
        ar.allImageTarget.Add(card);
        // The returned behaviour is what the tests call OnTrackerUpdate on to stand in for the
        // tracker.
        return card.AddComponent<TrackableBehaviour>();
    }

    private static GameObject Content(TrackableBehaviour card)
    {
        return card.transform.GetChild(0).gameObject;
    }

    [Fact]
    public void TipRegistersCardsFoundCardShowsContentCloseHidesItAndRegistersAgain()
    {
        ARManager ar = null;
        TrackableBehaviour a = null, b = null;
        GameObject tip = null, hint = null;
        TipClickButton click = null;
        // HomeScene is registered so that Button_BackHome has a scene to load; its only object is
        // Home.
        EngineHost.RegisterScene("HomeScene", () => Obj("Home"));
        Scene("ARScene", () =>
        {
            ar = Add<ARManager>("ARManager");
            ar.button_Close = Obj("Close", null, false);
            ar.button_Camera = Obj("Camera", null, false);
            ar.panel_TrackingArea = Obj("Tracking", null, false);
            a = Card(ar, "Dino");
            b = Card(ar, "Egg");
            tip = Add<Tip_ARScene>("Tip").gameObject;
            Tip_Scaning scan = Add<Tip_Scaning>("Scan");
            scan.time = 1;
            hint = scan.scaningTip = Obj("Hint", null, false);
            // The auto-focus script shares the ARCamera object, whose VuforiaBehaviour runs its
            // started callbacks in Start.
            Add<VuforiaBehaviour>("ARCamera").gameObject.AddComponent<CameraDeviceAutoFocus>();
            Add<Camera>("MainCamera").tag = "MainCamera";
            click = Add<TipClickButton>("clickDino");
            click.img = Add<Image>("ClickTip", null, false);
            click.ant = click.gameObject.AddComponent<Animator>();
            click.ant.Play("idle");
        });
        // After the first frame the focus mode must be continuous auto. The test sets it back to
        // normal and resumes the app with PauseApplication(false) to see it restored.
        EngineHost.Step();
        Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO, CameraDevice.Instance.focusMode);
        CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_NORMAL);
        EngineHost.PauseApplication(false);
        Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO, CameraDevice.Instance.focusMode);

        // At 1.1 s, just past scan.time = 1, the first-run tip still covers the screen, so a found
        // card must show neither its content nor the hint.
        EngineHost.Run(1.1f);
        a.OnTrackerUpdate(Found);
        Assert.False(Content(a).activeSelf || hint.activeSelf);
        // The tap dismisses the first-run tip and must store ARTipsARScene. That key is what keeps
        // the tip hidden when the scene loads again at the end.
        Tap();
        Assert.True(PlayerPrefs.HasKey("ARTipsARScene"));
        Assert.False(tip.activeSelf);
        // With no card shown for 1.5 s the scanning hint appears, and one tap hides it.
        EngineHost.Run(1.5f);
        Assert.True(hint.activeSelf);
        Tap();
        Assert.False(hint.activeSelf);

        // With the tip gone, the same card found again shows Dino and its UI, becomes
        // nowTrackingObject and logs the AR_TrackingObjectName event.
        a.OnTrackerUpdate(Found);
        GameObject dino = Content(a);
        Assert.True(dino.activeSelf && GameObject.Find("DinoUI").activeSelf);
        Assert.Same(dino, ar.nowTrackingObject);
        Assert.Contains(("AR_TrackingObjectName", "Dino"), Umeng.Analytics.Events);
        // While Dino is on screen, a second found card stays hidden, and losing the first card
        // leaves Dino shown.
        b.OnTrackerUpdate(Found);
        a.OnTrackerUpdate(TrackableBehaviour.Status.NOT_FOUND);
        Assert.False(Content(b).activeSelf);
        Assert.True(dino.activeSelf);

        // On the next frame the click tip appears at (560, 340). Once clickDino is stored, the
        // frame after hides it and destroys the component, so click == null uses the engine's
        // overloaded equality, which holds for a destroyed object.
        EngineHost.Step();
        Assert.True(click.img.gameObject.activeSelf);
        Assert.Equal(new Vector3(560, 340, 0), click.img.rectTransform.localPosition);
        PlayerPrefs.SetString("clickDino", "true");
        EngineHost.Step();
        Assert.False(click.img.gameObject.activeSelf);
        Assert.True(click == null);

        // Close is called with time frozen. It must set timeScale back to 1, hide Dino and both
        // buttons, leave no active DinoUI and show the tracking panel.
        ar.SetButtonCamerCloseEnable(true, true);
        Assert.True(ar.button_Close.activeSelf && ar.button_Camera.activeSelf);
        Time.timeScale = 0;
        ar.ButtonClose();
        Assert.Equal(1, Time.timeScale);
        Assert.False(dino.activeSelf || ar.button_Close.activeSelf || ar.button_Camera.activeSelf);
        Assert.Null(GameObject.Find("DinoUI"));
        Assert.True(ar.panel_TrackingArea.activeSelf);
        // Right after the close a found card is ignored; 1.5 s later the other card shows its
        // content.
        a.OnTrackerUpdate(Found);
        Assert.False(dino.activeSelf);
        EngineHost.Run(1.5f);
        b.OnTrackerUpdate(Found);
        Assert.True(Content(b).activeSelf);

        // After going home for 0.2 s and loading ARScene again, the first-run tip stays hidden,
        // and after 1.5 s a found card shows its content at once.
        ar.Button_BackHome();
        EngineHost.Run(0.2f);
        Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
        EngineHost.LoadScene("ARScene");
        EngineHost.Step();
        Assert.False(tip.activeSelf);
        EngineHost.Run(1.5f);
        a.OnTrackerUpdate(Found);
        Assert.True(Content(a).activeSelf);
    }

    [Fact]
    public void PhotoShowsCaptureWritesPngAndCallsThePlugin()
    {
        ScreenShot shot = null;
        AudioSource roar = null;
        Scene("ARScene", () =>
        {
            Messages();
            Add<ARManager>("ARManager");
            // The roar AudioSource hangs under an EnableUI named Dino: the capture must mute it
            // and name Dino in the AR_Photo event.
            roar = Add<AudioSource>("Roar", Add<EnableUI>("Dino").transform);
            shot = Add<ScreenShot>("Shot");
            shot.uiCamera = Add<Camera>("UICamera");
            shot.rawImage = Add<RawImage>("Photo", null, false);
            shot.waterMark = Obj("WaterMark", null, false);
        });
        EngineHost.Step();
        // During the capture the UI camera is off, the watermark is shown and the roar is muted.
        // One frame later the photo is on screen, 1920 pixels wide, and the watermark is gone.
        shot.CaptureScreen();
        Assert.False(shot.uiCamera.enabled);
        Assert.True(shot.waterMark.activeSelf && roar.mute);
        Assert.Contains(("AR_Photo", "Dino"), Umeng.Analytics.Events);
        EngineHost.Step();
        Assert.True(shot.uiCamera.enabled && shot.rawImage.gameObject.activeSelf);
        Assert.False(shot.waterMark.activeSelf);
        Assert.Equal(1920, shot.rawImage.texture.width);

        // After 0.2 s the file exists. Bytes 16 to 23 of a PNG are the IHDR width and height,
        // big-endian, so 0,0,7,128 is 7×256+128 = 1920 and 0,0,4,56 is 4×256+56 = 1080.
        EngineHost.Run(0.2f);
        string path = ScreenShot.SDCardImagePath;
        // IMG_ followed by an eight-digit date and a six-digit time, under the sdcard photo
        // folder.
        Assert.Matches(@"^/mnt/sdcard/法兰克百科/照片/IMG_\d{8}_\d{6}\.png$", path);
        byte[] png = File.ReadAllBytes(path);
        File.Delete(path);
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, png[..4]);
        Assert.Equal(new byte[] { 0, 0, 7, 128, 0, 0, 4, 56 }, png[16..24]);
        Assert.Equal("已保存至:SD卡/法兰克百科", Message());
        // Logged checks that the native SavePhoto call received the same path the file was written
        // to.
        Assert.True(Logged("com.selvalia.libforunity.NativeUtils.SavePhoto(" + path + ")"));

        // Closing the photo unmutes the roar, hides the image and drops its texture.
        shot.CloseShotPic();
        Assert.False(roar.mute || shot.rawImage.gameObject.activeSelf);
        Assert.Null(shot.rawImage.texture);
    }

    [Fact]
    public void RecordButtonStartsRefusesShortStopsSavesAndAssistantPausesMic()
    {
        RECManager rec = null;
        AssistantManager helper = null;
        Scene("ARScene", () =>
        {
            Messages();
            GameObject go = Obj("REC");
            go.AddComponent<Image>();
            go.AddComponent<Button>();
            rec = go.AddComponent<RECManager>();
            rec.sprite_recorde = new Sprite();
            rec.sprite_stop = new Sprite();
            rec.waterMark = Obj("WaterMark", null, false);
            // maxTime = 5 is why the over-long case below runs for 5.1 s.
            rec.maxTime = 5;
            helper = Add<AudioSource>("Assistant", null, false).gameObject.AddComponent<AssistantManager>();
            helper.movie = Obj("Movie");
            helper.text_keyword = Add<Text>("Keyword");
            // 44100 samples at 44100 Hz make a one-second clip, so the voice icon is checked again
            // at 1.1 s.
            helper.enter_clip = AudioClip.Create("hello", 44100, 1, 44100, false);
            helper.voice = Obj("Voice", null, false);
            helper.rec = Add<ShareREC>("ShareREC");
        });
        EngineHost.Step();
        Image img = rec.GetComponent<Image>();
        Button button = rec.GetComponent<Button>();
        // ClickUI sends down, up and click to every active handler on the object, so both
        // RECManager and Button get it. The first click starts recording, shows the watermark and
        // swaps in the stop sprite.
        EngineHost.ClickUI(rec.gameObject);
        Assert.True(ShareREC.Recording && rec.waterMark.activeSelf);
        Assert.Same(rec.sprite_stop, img.sprite);
        // At 1 s a stop is refused with the minimum-length message and recording goes on. At 2 s
        // the click stops it and disables the button, and the saved message follows 1.3 s later
        // with the button usable again.
        EngineHost.Run(1);
        EngineHost.ClickUI(rec.gameObject);
        EngineHost.Step();
        Assert.True(ShareREC.Recording);
        Assert.Equal("录制时间不少于2秒", Message());
        EngineHost.Run(1);
        EngineHost.ClickUI(rec.gameObject);
        Assert.False(ShareREC.Recording || rec.waterMark.activeSelf || button.interactable);
        Assert.Same(rec.sprite_recorde, img.sprite);
        EngineHost.Step();
        Assert.Equal("正在保存...", Message());
        EngineHost.Run(1.3f);
        Assert.True(button.interactable);
        Assert.Equal("已保存至:SD卡/妙懂课堂", Message());

        // A recording started and then clicked again with timeScale 0 must end up off.
        EngineHost.ClickUI(rec.gameObject);
        Time.timeScale = 0;
        EngineHost.ClickUI(rec.gameObject);
        Time.timeScale = 1;
        Assert.False(ShareREC.Recording);
        // A recording left alone stops on its own once it passes maxTime and shows the
        // maximum-length message.
        EngineHost.Run(1.3f);
        EngineHost.ClickUI(rec.gameObject);
        EngineHost.Run(5.1f);
        Assert.False(ShareREC.Recording);
        Assert.Equal("已达到最大录制时长!", Message());
        EngineHost.Run(1.3f);
        // Deactivating the button's object during a recording stops the recording too.
        EngineHost.ClickUI(rec.gameObject);
        rec.gameObject.SetActive(false);
        Assert.False(ShareREC.Recording);

        // Turning the assistant on hides the movie, shows the hold-to-speak prompt and turns off
        // mic audio for the recorder. The voice icon shows for the clip's second, and turning the
        // assistant off gives the mic back.
        helper.gameObject.SetActive(true);
        Assert.False(helper.movie.activeSelf || helper.rec.RecordAudioFromMic);
        Assert.Equal("请按住说话", helper.text_keyword.text);
        EngineHost.Step();
        Assert.True(helper.voice.activeSelf);
        EngineHost.Run(1.1f);
        Assert.False(helper.voice.activeSelf);
        helper.gameObject.SetActive(false);
        Assert.True(helper.rec.RecordAudioFromMic);
    }
}
