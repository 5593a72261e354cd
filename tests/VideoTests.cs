/*
 * Drives the poster and cabin controllers. It covers voice and AVPro MediaPlayer playback with
 * timed tips, and the solar poster's zoom, descent, centring and reset. It also covers the face
 * poster's expressions, fire and film zoom, and the cabin's films, window moves, light and
 * targets. Tests mix direct method calls with simulated UI clicks and screen taps, then read
 * activation, transforms, PlayerPrefs and player state after Run. The static import of EngineHost
 * lets Run, Step, MouseDown and the rest be called unqualified.
 */
using System;
using System.Collections.Generic;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.EngineHost;

// The poster and cabin videos.
public class VideoTests : GameTest
{
    /// <summary>
    /// Tap projects the world position through Camera.main, so it needs a camera tagged MainCamera.
    /// The press and release fall on separate frames, with a Step between them.
    /// </summary>
    private static void Tap(Transform t)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(t.position);
        MouseDown(p);
        Step();
        MouseUp(p);
    }

    [Fact]
    public void DinosaurPosterPlaysVoiceAndVideo()
    {
        BaoLongHaiBaoManager m = null;
        Toggle toggle = null;
        // The builder is kept in a variable so the same scene can be rebuilt at the end. Each run
        // of it reassigns m and toggle.
        Action build = () =>
        {
            m = Add<AudioSource>("Poster").gameObject.AddComponent<BaoLongHaiBaoManager>();
            m.baolong = Obj("BaoLong");
            m.buttonEat = Obj("Eat");
            m.imgRight = Obj("ImgRight");
            m.clickTip = Obj("Tip", null, false);
            m.toggleParent = Obj("Toggles").transform;
            toggle = Add<Toggle>("Toggle", m.toggleParent);
            toggle.isOn = true;
            m.mediaPlayer = Add<MediaPlayer>("Movie", m.transform);
        };
        Scene("Poster", build);
        // AudioClip.Create with 2 samples at 1 Hz makes a 2 s clip. Registered under this path, it
        // is the clip that Play("BaoLong") ends up using, as the Same check below shows.
        var voice = AudioClip.Create("BaoLong", 2, 1, 1, false);
        AddAsset("Audios/Assistant/Voices/BaoLong", voice);
        Step();
        MediaPlayer mp = m.mediaPlayer;
        AudioSource audio = m.GetComponent<AudioSource>();
        // Although the builder turns the toggle on, after one Step it is off and the movie object
        // is inactive.
        Assert.False(toggle.isOn || mp.gameObject.activeSelf);
        // The click tip appears between 17.9 s and 18.1 s after the start.
        Run(17.9f);
        Assert.False(m.clickTip.activeSelf);
        Run(0.2f);
        Assert.True(m.clickTip.activeSelf);

        var seen = new List<MediaPlayerEvent.EventType>();
        // Every player event is recorded, so the end of the sequence can require exactly one,
        // FinishedPlaying.
        mp.Events.AddListener((p, e, c) => seen.Add(e));
        m.Play("BaoLong");
        Run(0.2f);
        Assert.False(m.clickTip.activeSelf || m.baolong.activeSelf || m.buttonEat.activeSelf || m.imgRight.activeSelf);
        // Playing writes the clickTip_DinoHaiBao key. The rebuilt scene at the end never shows the
        // tip within 19 s, past the 18 s at which it appeared before.
        Assert.True(mp.Control.IsPlaying() && audio.isPlaying && PlayerPrefs.HasKey("clickTip_DinoHaiBao"));
        Assert.Same(voice, audio.clip);
        Run(2f);
        // A second Play 2.2 s in keeps the video playing 2 s later. By 5.4 s, exactly one
        // FinishedPlaying has fired.
        m.Play("BaoLong");
        Run(2f);
        Assert.True(mp.Control.IsPlaying());
        Run(1.2f);
        Assert.Equal(MediaPlayerEvent.EventType.FinishedPlaying, Assert.Single(seen));

        toggle.isOn = true;
        // Deactivating the manager turns the toggle back off. Play on the inactive object must not
        // try to start a coroutine, which Unity refuses on inactive objects with the logged
        // message checked here.
        m.gameObject.SetActive(false);
        Assert.False(toggle.isOn);
        m.Play("BaoLong");
        Assert.False(Logged("Coroutine couldn't be started"));

        Scene("Poster", build);
        Run(19f);
        Assert.False(m.clickTip.activeSelf);
    }

    [Fact]
    public void SolarPosterZoomsGoesDownCentresAndResets()
    {
        Space_HaibaoManager m = null;
        string[] names = { "Sun", "Mercury", "Venus", "Earth", "Moon" };
        Scene("Space", () =>
        {
            Camera cam = Add<Camera>("Camera");
            cam.tag = "MainCamera";
            cam.transform.position = Vector3.back * 10;
            GameObject root = Obj("Poster");
            m = root.AddComponent<Space_HaibaoManager>();
            m.timeScale = root.AddComponent<SetTimeScale>();
            Space_HaibaoReSet reset = root.AddComponent<Space_HaibaoReSet>();
            reset.closeBtn = m.closeBtn = Add<Button>("Close");
            reset.downBtn = m.btnDown = Obj("Down", null, false);
            m.imageL = Add<Image>("ImageL", null, false);
            m.imageR = Add<Image>("ImageR", null, false);
            m.title = Add<Image>("Title", null, false);
            m.textStarInfoL = Add<Text>("TextL");
            m.textStarInfoR = Add<Text>("TextR");
            m.titleInfo = Add<Text>("TitleInfo");
            m.movie = Obj("Movie");
            m.mediaPlayer = m.movie.AddComponent<MediaPlayer>();
            m.replayBtn = Obj("Replay", null, false);
            m.ant = Add<Animator>("Animator");
            m.taiyangxi = Obj("Taiyangxi");
            m.star = Obj("DownParent").transform;
            m.bg = Obj("Bg");
            m.myAudio = Add<AudioSource>("Audio");
            m.centreStar = new List<Space_HaibaoCentreStar>();
            m.stars = new Transform[5];
            m.starsParent = new Transform[5];
            m.starTransform = new Transform[5];
            for (int i = 0; i < 5; i++)
            {
                m.starsParent[i] = Obj("Orbit" + i, m.taiyangxi.transform).transform;
                // Orbit i sits at x = 2i − 4, so the five bodies span -4, -2, 0, 2 and 4, and each
                // slot lies 3 below its orbit. The camera at z -10 therefore sees each body at a
                // distinct screen point for Tap.
                m.starsParent[i].position = new Vector3(i * 2 - 4, 0, 0);
                m.starTransform[i] = Obj("Slot" + i).transform;
                m.starTransform[i].position = new Vector3(i * 2 - 4, -3, 0);
                GameObject s = Obj(names[i], m.starsParent[i]);
                s.AddComponent<BoxCollider>();
                s.AddComponent<TrailRenderer>();
                Space_HaibaoStarEvent e = s.AddComponent<Space_HaibaoStarEvent>();
                e._name = Obj("Name", s.transform, false).transform;
                e.downTransfrom = m.starTransform[i];
                e.textL = names[i];
                m.stars[i] = s.transform;
            }
        });
        // On the first frame the down button is shown and time runs at double speed. By 0.6 s the
        // animator is off and the time scale is back to 1.
        Step();
        Assert.True(m.btnDown.activeSelf && Time.timeScale == 2);
        Run(0.6f);
        Assert.False(m.ant.enabled || Time.timeScale != 1);

        // After tapping index 3, its Name child is shown and index 4 is at scale 1.8. Tapping
        // index 4 then returns index 3 to scale 1.
        Tap(m.stars[3]);
        Run(0.3f);
        Assert.Equal(1.8f, m.stars[4].localScale.x, 3);
        Assert.True(m.stars[3].Find("Name").gameObject.activeSelf);
        Tap(m.stars[4]);
        Run(0.3f);
        Assert.Equal(1f, m.stars[3].localScale.x, 3);

        // BtnDown disables the close button at once. Within 1.3 s the button is re-enabled, the
        // background and movie are shown, and the system is hidden. By then star 2 sits on its
        // slot under the down parent with its trail off, and the movie plays with replay hidden
        // until 3 s later.
        m.BtnDown();
        Assert.False(m.closeBtn.enabled);
        Run(1.3f);
        Assert.True(m.closeBtn.enabled && m.bg.activeSelf && !m.taiyangxi.activeSelf && m.movie.activeSelf);
        Assert.True(m.stars[2].position == m.starTransform[2].position && m.stars[2].parent == m.star);
        Assert.False(m.stars[2].GetComponent<TrailRenderer>().enabled);
        Assert.True(m.mediaPlayer.Control.IsPlaying() && !m.replayBtn.activeSelf);
        Run(3);
        Assert.True(m.replayBtn.activeSelf);

        // In the down state, a tap centres the star at (0,0,-4.5), 5.5 in front of the camera. It
        // also hides the movie and fills the left text from the star's textL. A second tap swaps
        // stars: it returns the first to its slot with its collider on and leaves centreStar with
        // one entry.
        Tap(m.stars[1]);
        Run(1.1f);
        Assert.True(m.imageL.gameObject.activeSelf && !m.movie.activeSelf && m.textStarInfoL.text == "Mercury");
        Assert.True(m.stars[1].position == new Vector3(0, 0, -4.5f));
        Tap(m.stars[2]);
        Run(1.6f);
        Assert.Equal("Venus", m.textStarInfoL.text);
        Assert.True(m.stars[2].position == new Vector3(0, 0, -4.5f) && m.stars[1].position == m.starTransform[1].position);
        Assert.True(m.stars[1].GetComponent<Collider>().enabled && m.centreStar.Count == 1);

        ClickUI(m.closeBtn.gameObject);
        // Close undoes the whole sequence. It empties centreStar, clears the panel, background and
        // down flag, and re-enables the animator and the system. Each star goes back under its own
        // orbit at local zero and unit scale, with its trail on and canFangda true.
        Assert.True(m.centreStar.Count == 0 && !m.imageL.gameObject.activeSelf && !m.isDown && !m.bg.activeSelf && m.ant.enabled && m.taiyangxi.activeSelf);
        // Assert.Equal on two arrays compares element by element, so each star must return to its
        // own orbit, in order.
        Assert.Equal(m.starsParent, Array.ConvertAll(m.stars, s => s.parent));
        foreach (Transform s in m.stars)
        {
            Assert.True(s.localPosition == Vector3.zero && s.localScale == Vector3.one && s.GetComponent<TrailRenderer>().enabled
                && s.GetComponent<Space_HaibaoStarEvent>().canFangda);
        }
    }

    [Fact]
    public void FacePosterChangesFaceFiresAndZoomsFilm()
    {
        Face_HaibaoControl f = null;
        DisplayUGUI ui = null;
        Scene("Face", () =>
        {
            GameObject root = Obj("Face");
            root.AddComponent<Animator>();
            root.AddComponent<AudioSource>();
            f = root.AddComponent<Face_HaibaoControl>();
            f.faceMesh = Add<MeshRenderer>("FaceMesh");
            f.media = Add<MediaPlayer>("Movie", root.transform);
            ui = f.media.gameObject.AddComponent<DisplayUGUI>();
            f.movie = f.media.transform;
            f.movie.localScale = Vector3.one * 2;
            f.path = "Movies/Dinosaurs/Assistant/BaoLong.mp4";
            f.playBtn = Obj("PlayBtn", null, false);
            f.fire = Obj("Fire");
            f.play = Add<Button>("Play");
            f.play.onClick.AddListener(f.OpenMovie);
            f.textures = new Texture[] { null, new Texture2D(2, 2, TextureFormat.RGBA32, false) };
            f.tip = Obj("Tip", null, false);
            f.closeBtn = Add<Button>("Close");
        });
        Step();
        // On the first frame the film scale is reset from the builder's 2 to 1, the film image is
        // transparent, the play button is shown, fire is hidden and the tip is shown.
        Assert.True(f.movie.localScale == Vector3.one && ui.color.a == 0 && f.playBtn.activeSelf && !f.fire.activeSelf && f.tip.activeSelf);

        Animator ani = f.GetComponent<Animator>();
        // last starts at 0 and is updated after each check. Each of the twenty calls must
        // therefore pick a count from 1 to 4 that differs from the one before, and they also write
        // IsFirstGame and hide the tip.
        for (int i = 0, last = 0; i < 20; i++, last = ani.GetInteger("count"))
        {
            f.ChangeAction(1);
            Assert.InRange(ani.GetInteger("count"), 1, 4);
            Assert.NotEqual(last, ani.GetInteger("count"));
        }
        Assert.True(PlayerPrefs.HasKey("IsFirstGame") && !f.tip.activeSelf);
        f.ChangeFace();
        // textures[0] is null, so the face texture must come from index 1.
        Assert.Same(f.textures[1], f.faceMesh.material.mainTexture);

        // Fire stays for about 5 s: it is still on at 4.9 s and off at 5.1 s.
        f.OpenFire();
        Run(4.9f);
        Assert.True(f.fire.activeSelf);
        Run(0.2f);
        Assert.False(f.fire.activeSelf);

        // Two clicks in a row still end in one playback. After 1.6 s the button is usable again,
        // the film plays, its image is opaque and it has zoomed to 1.4. 3.1 s later playback has
        // ended and the film has shrunk back to 1.
        ClickUI(f.play.gameObject);
        ClickUI(f.play.gameObject);
        Run(1.6f);
        Assert.True(f.play.enabled && f.media.Control.IsPlaying() && !f.playBtn.activeSelf && ui.color.a == 1 && f.movie.localScale == Vector3.one * 1.4f);
        Run(3.1f);
        Assert.True(f.playBtn.activeSelf && !f.media.Control.IsPlaying() && f.movie.localScale == Vector3.one);

        // A click during playback pauses it, with the scale back at 1 and the play button shown.
        // The next click resumes at once.
        ClickUI(f.play.gameObject);
        Run(1.6f);
        ClickUI(f.play.gameObject);
        Run(1.6f);
        Assert.True(f.media.Control.IsPaused() && f.playBtn.activeSelf && f.movie.localScale == Vector3.one);
        ClickUI(f.play.gameObject);
        Assert.True(f.media.Control.IsPlaying());

        ClickUI(f.closeBtn.gameObject);
        Assert.False(f.gameObject.activeSelf || f.media.Control.IsPlaying());
        Run(1.6f);
        f.gameObject.SetActive(true);
        ClickUI(f.play.gameObject);
        // 4.7 s equals the 1.6 + 3.1 s after which the earlier playback had ended. The click after
        // it therefore starts a new playback at scale 1.4, showing that close and reopen leave
        // nothing that blocks it.
        Run(4.7f);
        ClickUI(f.play.gameObject);
        Run(1.6f);
        Assert.True(f.media.Control.IsPlaying() && f.movie.localScale == Vector3.one * 1.4f);
    }

    private static bool[] Windows(Space_ZCController z)
    {
        // Gives one flag per window, in colliders order, taken from each window's Collider.
        return Array.ConvertAll(z.colliders, c => c.GetComponent<Collider>().enabled);
    }

    [Fact]
    public void CabinPlaysVideosAndMovesBetweenWindows()
    {
        Space_ZCController z = null;
        Scene("Cabin", () =>
        {
            Messages messages = Add<Messages>("Messages");
            messages.text = Add<Text>("MessageText");
            messages.mesPanel = Obj("MessagePanel", null, false);
            z = Add<Space_ZCController>("Cabin");
            z.explainMovie = Add<MediaPlayer>("Explain");
            z.dockingMovie = Add<MediaPlayer>("Docking");
            z.explainBtn = Add<Button>("ExplainBtn");
            z.dockingBtn = Add<Button>("DockingBtn", null, false);
            z.zcLight = Add<Animator>("Light").gameObject;
            z.mat = new Material(Shader.Find("Standard"));
            z.player = Obj("Player");
            z.player.transform.position = new Vector3(0, 0, -1);
            z.mojing = Add<MojingVRHead>("Mojing");
            z.colliders = new GameObject[3];
            for (int i = 0; i < 3; i++) { z.colliders[i] = Add<BoxCollider>("Window" + i).gameObject; }
            z.targets = new[] { Obj("Target0"), Obj("Target1") };
            z.leftMask = Obj("LeftMask", null, false);
            z.rightMask = Obj("RightMask", null, false);
        });
        Step();
        // The explain film runs about 3 s. At 2.9 s it is playing, with the docking button and
        // left mask hidden. By 3.1 s those are shown, the film object is hidden, and only window 0
        // is disabled.
        z.ExplainBtnOnClick();
        Run(2.9f);
        Assert.True(z.explainMovie.Control.IsPlaying() && !z.dockingBtn.gameObject.activeSelf && !z.leftMask.activeSelf);
        Run(0.2f);
        Assert.True(z.dockingBtn.gameObject.activeSelf && z.leftMask.activeSelf && !z.explainMovie.gameObject.activeSelf);
        Assert.Equal(new[] { false, true, true }, Windows(z));

        z.DockingBtnOnClick();
        // Docking likewise ends within 3.1 s, showing the right mask and hiding its film.
        Run(3.1f);
        Assert.True(z.rightMask.activeSelf && !z.dockingMovie.gameObject.activeSelf);

        // Moving to a window disables every window collider until arrival. At 4.9 s all are off;
        // at 5.1 s the player is at x 9.5 and windows 0 and 1 are on. The opposite move takes
        // about 10 s and ends with only window 1 off.
        z.ComeWindow(false);
        Run(4.9f);
        Assert.Equal(new[] { false, false, false }, Windows(z));
        Run(0.2f);
        Assert.Equal(9.5f, z.player.transform.position.x);
        Assert.Equal(new[] { true, true, false }, Windows(z));
        z.ComeWindow(true);
        Run(9.9f);
        Assert.True(z.player.transform.position.x > -9.5f);
        Run(0.2f);
        Assert.Equal(new[] { true, false, true }, Windows(z));
        // Coming back takes about 5 s. It returns the player to the start at (0,0,-1) and restores
        // the window pattern seen after the explain film.
        z.ComeBackOnClick();
        Run(5.1f);
        Assert.True(z.player.transform.position == new Vector3(0, 0, -1));
        Assert.Equal(new[] { false, true, true }, Windows(z));

        Animator lamp = z.zcLight.GetComponent<Animator>();
        // The light toggles. On sets the animator's ON and a white emission; off clears ON and
        // sets an emission red of 0.4.
        z.LightBtnOnClick();
        Assert.True(lamp.GetBool("ON") && z.mat.GetColor("_EmissionColor") == Color.white);
        z.LightBtnOnClick();
        Assert.False(lamp.GetBool("ON") || z.mat.GetColor("_EmissionColor").r != 0.4f);

        z.Change();
        Assert.False(z.mojing.VRModeEnabled);
        Assert.True(Logged("Mojing VR mode off"));

        z.ShowTargets(1);
        Assert.True(!z.targets[0].activeSelf && z.targets[1].activeSelf);
        z.HideTargets(1);
        Assert.False(z.targets[1].activeSelf);

        // Closing straight after starting the explain film stops it, and the message text is set
        // on the next Step.
        z.ExplainBtnOnClick();
        z.CloseMovie();
        Step();
        Assert.False(z.explainMovie.Control.IsPlaying());
        Assert.Equal("正在加载...", GameObject.Find("MessageText").GetComponent<Text>().text);
    }
}
