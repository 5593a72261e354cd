/*
 * Builds small scenes by hand for the page scroller and its dots, the two colouring cards, the
 * joystick-driven dinosaur with its footprints and return moves, and tap-driven models and eggs,
 * then steps frames and time and checks the state the scripts leave. Helpers make sprites, clips
 * of a set length, placed transforms and a bare AR manager, and Tap holds the mouse over an object
 * for one frame. The colouring test keeps its two card variants in dynamic slots so one loop can
 * fill the same field names on both types. Many checks read Animator parameters back after the
 * test plays a state by hand.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.EngineHost;
using static Xunit.Assert;

// The page scroller with dots, colouring cards that come alive, the AR dinosaur steered by the
// joystick, and tap-to-animate models and eggs.
public class ArInteractionTests : GameTest
{
    /// <summary>
    /// A sprite with no texture; the tests compare sprites only by identity.
    /// </summary>
    private static Sprite S() => Sprite.Create(null, default(Rect), default(Vector2));

    /// <summary>
    /// Mono at 1000 samples per second, so Clip(n, 0.5f) has 500 samples and lasts half a second.
    /// </summary>
    private static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);

    private static bool On(GameObject go) => go.activeSelf;

    /// <summary>
    /// sharedMaterial, so the material can be compared by identity with the ones the test made.
    /// </summary>
    private static Material Mat(Component c) => c.GetComponent<Renderer>().sharedMaterial;

    private static Transform At(string name, Transform parent, float x, float y, float z = 0)
    {
        Transform t = Obj(name, parent).transform;
        t.localPosition = new Vector3(x, y, z);
        return t;
    }

    private static ARManager Ar()
    {
        ARManager ar = Add<ARManager>("ARManager");
        // Close starts inactive. A test that clicks it must show it first, because Send skips
        // handlers that are not active and enabled.
        ar.button_Close = Add<Button>("Close", null, false).gameObject;
        ar.button_Camera = Obj("CameraButton", null, false);
        ar.panel_TrackingArea = Obj("Tracking");
        return ar;
    }

    // Mouse down on a world point for one frame, then up: returns "state" while held.
    private static int Tap(Component at)
    {
        // The screen point of the object's position under the main camera, so the object must be
        // in its view. state is read while the button is still down, before the release frame.
        Vector2 p = Camera.main.WorldToScreenPoint(at.transform.position);
        MouseDown(p);
        Step();
        int state = at.GetComponent<Animator>().GetInteger("state");
        MouseUp(p);
        Step();
        return state;
    }

    [Fact]
    public void PageScrollerTurnsOnePagePerDragAndLightsItsDot()
    {
        ScrollRectDoTween pages = null;
        ScrollViewPointManager dots = null;
        RectTransform content = null;
        Sprite lit = S(), dark = S();
        Scene("Pages", () =>
        {
            // The viewport is 400 wide and the content 1200, three pages of 400, so page n sits at
            // content x = -400 n.
            RectTransform view = Add<RectTransform>("Scroll");
            view.sizeDelta = new Vector2(400, 200);
            content = Add<RectTransform>("Content", view);
            content.sizeDelta = new Vector2(1200, 200);
            for (int i = 0; i < 3; i++) { Add<Image>("Page" + i, content); }
            // The test expects a ScrollRect on the same object as ScrollRectDoTween and gives it
            // the content.
            pages = view.gameObject.AddComponent<ScrollRectDoTween>();
            pages.GetComponent<ScrollRect>().content = content;
            pages.imgText = Add<Image>("Title");
            pages.sprite = new[] { S(), S(), S() };
            dots = Add<ScrollViewPointManager>("Points");
            dots.grid = content;
            dots.center = pages;
            dots.point = lit;
            dots.pointBack = dark;
            // The dots are made from the Prefabs/point prefab, one per page.
            MakePrefab("Prefabs/point").AddComponent<Image>();
        });
        // Each drag is one frame of begin, drag and end with a horizontal delta, followed by a
        // second for the tween to settle. The current page must then have alpha 1 and scale 1 and
        // the others 0.4 and 0.75, with only its dot lit.
        void Drag(float dx, int page)
        {
            DragUI(pages.gameObject, new Vector2(dx, 0));
            Run(1f);
            Equal(page, pages.index);
            Same(pages.sprite[page], pages.imgText.sprite);
            Equal(-400f * page, content.anchoredPosition.x, 3);
            for (int i = 0; i < 3; i++)
            {
                Transform p = content.GetChild(i);
                Equal(i == page ? 1f : 0.4f, p.GetComponent<Image>().color.a, 3);
                Equal(i == page ? 1f : 0.75f, p.localScale.x, 3);
                Same(i == page ? lit : dark, dots.transform.GetChild(i).GetComponent<Image>().sprite);
            }
        }
        Step();
        // Worked sequence: no movement stays on page 0; -40 turns to 1; -20 is too little and
        // stays on 1; -40 turns to 2; another -40 on the last page stays on 2; +40 goes back to 1.
        Drag(0, 0);
        Drag(-40, 1);
        Drag(-20, 1);
        Drag(-40, 2);
        Drag(-40, 2);
        Drag(40, 1);
        // Reset must bring page 0 back, with the content at x = 0 once the tween has run.
        pages.Reset();
        Run(1f);
        Equal(0, pages.index);
        Equal(0f, content.anchoredPosition.x, 3);
    }

    [Fact]
    public void FramedColouringCardsComeAliveAndGoBack()
    {
        ARManager ar = null;
        Transform target = null;
        // dynamic lets one loop set the same-named fields on both the plain and the _Dino
        // variants.
        dynamic[] cards = new dynamic[2];
        // Materials with a null shader serve only as identities to compare against.
        Material M() => new Material((Shader)null);
        Material green = M(), red = M(), tran = M(), start = M();
        Scene("Draw", () =>
        {
            ar = Ar();
            Add<Camera>("Camera").gameObject.tag = "MainCamera";
            CanvasScaler canvas = Add<CanvasScaler>("Canvas");
            canvas.referenceResolution = new Vector2(1920, 1080);
            // The target is 10 units along z. Each plane gets four corner markers at (±3, ±2) in
            // its local space, which the areas read as TL_T, BL_T, TR_T and BR_T.
            target = At("Target", null, 0, 0, 10);
            for (int k = 0; k < 2; k++)
            {
                GameObject plane = Add<MeshRenderer>("Plane" + k, target).gameObject;
                dynamic area = plane.AddComponent(k > 0 ? typeof(Area_Dino) : typeof(Area));
                dynamic shot = plane.AddComponent(k > 0 ? typeof(GetScreenTexture_Dino) : typeof(GetScreenTexture));
                dynamic draw = cards[k] = Obj("Manager" + k).AddComponent(k > 0 ? typeof(DrawARManager_Dino) : typeof(DrawARManager));
                // One object stands in for the success frame, the fail frame and qqLong, so the
                // test sees the same object whichever one an area toggles.
                area.image_SuccessPlane = area.image_FailPlane = area.qqLong = Obj("Frame");
                area.button_EnterBaoLong = draw.qqBL = Obj("Enter");
                area.Green_Mate = green;
                area.Red_Mate = red;
                area.Tran_Mate = tran;
                area.CanS = canvas;
                area.TL_T = At("C", plane.transform, -3, 2);
                area.BL_T = At("C", plane.transform, -3, -2);
                area.TR_T = At("C", plane.transform, 3, 2);
                area.BR_T = At("C", plane.transform, 3, -2);
                shot.Skin = Add<MeshRenderer>("Skin" + k).gameObject;
                shot.area = draw.area = area;
                shot.PlaneA = shot.PlaneB = draw.planeA = draw.planeB = Obj("Planes");
                shot.start_Mate = start;
                draw.getScreenTexrure = shot;
                draw.caihuika = Obj("Card");
                draw.button_BianShen = Obj("BianShen");
                draw.Effect_Flash = Obj("Flash", null, false);
                if (k > 0)
                {
                    shot.eye = Obj("Eye", null, false);
                    draw.baolongka = Obj("BaoLongKa", null, false);
                }
            }
        });
        // On the first frame the Dino card's area must be green. After 1 s the target moves 3
        // units to the right: the plain card turns red and the Dino card's timer is back at 0.
        Step();
        Same(green, Mat(cards[1].area));
        Run(1f);
        target.position = new Vector3(3, 0, 10);
        Step();
        Same(red, Mat(cards[0].area));
        Equal(0f, (float)cards[1].area.nowTime);
        // With the target back in place, the close button is still hidden at 1.2 s but shown by
        // 1.4 s, together with the camera button, and the tracking panel is off.
        target.position = new Vector3(0, 0, 10);
        Run(1.2f);
        False(ar.button_Close.activeSelf);
        Run(0.2f);
        True(ar.button_Close.activeSelf && ar.button_Camera.activeSelf && !ar.panel_TrackingArea.activeSelf);
        Camera cam = Camera.main;
        // For each card the area turns transparent and the skin's material gets a texture.
        // _Uvpoint1 holds the top-left marker's world position with w = 1, and _VP holds the main
        // camera's projection times its view matrix.
        foreach (dynamic d in cards)
        {
            Same(tran, Mat(d.area));
            Material skin = d.getScreenTexrure.Skin.GetComponent<Renderer>().material;
            NotNull(skin.mainTexture);
            Vector3 tl = d.area.TL_T.position;
            Equal(new Vector4(tl.x, tl.y, tl.z, 1), skin.GetVector("_Uvpoint1"));
            Equal(cam.projectionMatrix * cam.worldToCameraMatrix, skin.GetMatrix("_VP"));
            True(!On(d.planeA) && On(d.area.button_EnterBaoLong));
            // BiaoShen starts the transform: the flash turns on and its button turns off.
            d.BiaoShen();
            True(On(d.Effect_Flash) && !On(d.button_BianShen));
        }
        True(On(cards[1].getScreenTexrure.eye));
        // At 0.12 s the cards are hidden, and by 0.52 s in total the Dino card's BaoLongKa is
        // shown.
        Run(0.12f);
        False(On(cards[0].caihuika) || On(cards[1].caihuika) || On(cards[1].baolongka));
        Run(0.4f);
        True(On(cards[1].baolongka));

        // Close resets both cards: HasRe is cleared, the planes and cards come back, the flash is
        // off and the skin gets the start material again, while the eye and BaoLongKa hide.
        ClickUI(ar.button_Close);
        foreach (dynamic d in cards)
        {
            True(!d.area.HasRe && On(d.planeA) && On(d.caihuika) && !On(d.Effect_Flash));
            Same(start, Mat(d.getScreenTexrure.Skin.transform));
        }
        False(On(cards[1].getScreenTexrure.eye) || On(cards[1].baolongka));
    }

    [Fact]
    public void DinosaursFollowTheStickAndButtonsLeaveFootprintsAndReturn()
    {
        BaoLongAnimationManager dino = null;
        ETCJoystick stick = null;
        Animator ant = null;
        InstantiateFootprint foot = null;
        CharacterAnimationDungeon dungeon = null;
        Animation anim = null;
        // The footprint prefab exists before the scene is built, and its clone is found later by
        // its TrailRenderer.
        MakePrefab("Prefabs/Footprint").AddComponent<TrailRenderer>();
        Scene("Dino", () =>
        {
            stick = Add<ETCJoystick>("Joystick");
            // The dinosaur sits under Target. Its footprint spawner is a child 1 unit along x and
            // starts inactive.
            dino = Add<BaoLongAnimationManager>("BaoLong", Obj("Target").transform);
            ant = dino.ant_baolong = dino.gameObject.AddComponent<Animator>();
            dino.joystic = stick;
            foot = Add<InstantiateFootprint>("Foot", dino.transform, false);
            foot.transform.localPosition = new Vector3(1, 0, 0);
            foot.manager = dino;
            dungeon = Add<CharacterAnimationDungeon>("Dungeon");
            dungeon.joystic = stick;
            dungeon.trs = dungeon.transform;
            anim = Add<Animation>("Model", dungeon.transform);
        });
        // The test plays Animator states by hand to put the scripts in each case; idle lets the
        // stick drive the blend.
        ant.Play("idle");
        float Blend() => ant.GetFloat("Blend_walk-run");
        int Roar() => ant.GetInteger("Button_Roar");
        // With the thumb at 0.6 to the right the speed is 15, the walk blend 0.6 and the turn 0.5,
        // and the dungeon model walks; at 0.8 it runs.
        stick.MoveThumb(0.6f, 0);
        Step();
        Equal(15f, stick.tmSpeed);
        Equal(0.6f, Blend(), 3);
        Equal(0.5f, ant.GetFloat("Turn_left-right"), 3);
        True(anim.IsPlaying("walk_loop"));
        stick.MoveThumb(0.8f, 0);
        Step();
        True(anim.IsPlaying("Run"));

        // In roar1 the stick is deactivated, the blend is forced to 0, the model idles, and the
        // food and roar buttons have no effect.
        ant.Play("roar1");
        Step();
        False(stick.activated);
        Equal(0f, Blend());
        True(anim.IsPlaying("idle"));
        dino.Button_FoodDown();
        dino.Button_RoarDown();
        False(ant.GetBool("Food") || Roar() != 0);
        // Back in idle the blend returns to the held 0.8. Roar gives 2 on the first press, 0 on
        // release and 1 on the next press, and Food follows its button.
        ant.Play("idle");
        Step();
        Equal(0.8f, Blend(), 3);
        dino.Button_RoarDown();
        Equal(2, Roar());
        dino.Button_RoarUp();
        Equal(0, Roar());
        dino.Button_RoarDown();
        Equal(1, Roar());
        dino.Button_FoodDown();
        True(ant.GetBool("Food"));
        dino.Button_FoodUp();
        False(ant.GetBool("Food"));
        // ETCInput's Roar button makes the dungeon model play its Roar clip.
        ETCInput.PressButton("Roar");
        Step();
        True(anim.IsPlaying("Roar"));

        // A return starting 10 units out along x still runs at 1 s (blend 1) with the stick off.
        // By 2 s the dinosaur is at the origin facing the way it moved, along -x, which is yaw
        // 270°, with blend 0 and the stick back on. From (0.5, 0, -0.5) a return keeps blend 0 in
        // its first frame.
        stick.ReleaseThumb();
        dino.transform.localPosition = new Vector3(10, 0, 0);
        dino.Return();
        Run(1f);
        Equal(1f, Blend());
        False(stick.activated);
        Run(1f);
        True(dino.transform.position == Vector3.zero && stick.activated);
        Equal(270f, dino.transform.eulerAngles.y, 1);
        Equal(0f, Blend());
        dino.transform.localPosition = new Vector3(0.5f, 0, -0.5f);
        dino.Return();
        Step();
        Equal(0f, Blend());

        // 3000 presses each way reach the limits: scale 100 going up and 0.2 going down, where the
        // stick speed is 3, a fifth of the 15 seen at the start.
        for (int i = 0; i < 3000; i++) { dino.Button_FangDa(); }
        Equal(100f, dino.transform.localScale.x);
        for (int i = 0; i < 3000; i++) { dino.Button_SuoXiao(); }
        Equal(0.2f, dino.scale);
        Equal(3f, stick.tmSpeed, 4);

        // The print's colour is set to alpha 0. Its material alpha must still lie between 0.01 and
        // 0.99 at 5.2 s, and by 8.2 s the print is destroyed and the clone inactive.
        MeshRenderer print = Add<MeshRenderer>("Print");
        print.gameObject.AddComponent<DestoryFootPrint>().color = new Color(1, 1, 1, 0);
        // Activating the spawner places a clone at its position, turned 90° less than the dinosaur
        // about y and scaled to 0.6. Activating it again reuses that same clone.
        foot.gameObject.SetActive(true);
        GameObject clone = Object.FindObjectOfType<TrailRenderer>().gameObject;
        True(clone.transform.position == foot.transform.position);
        Equal(dino.transform.eulerAngles.y - 90, clone.transform.eulerAngles.y, 2);
        Equal(0.6f, clone.transform.localScale.x, 4);
        Run(5.2f);
        InRange(print.material.color.a, 0.01f, 0.99f);
        Run(3f);
        False(print || clone.activeSelf);
        foot.gameObject.SetActive(false);
        foot.gameObject.SetActive(true);
        Same(clone, Object.FindObjectOfType<TrailRenderer>().gameObject);

        // The dungeon model starts 30 units back, runs home and reaches z = 0 within 0.5 s.
        dungeon.transform.position = new Vector3(0, 0, -30);
        dungeon.Return();
        True(anim.IsPlaying("Run"));
        Run(0.5f);
        Equal(0f, dungeon.transform.position.z, 2);
        // The flyer starts about 10.44 units out, √(3² + 10²), facing the origin. After a second
        // run with the second Run argument of 0.004 it is within 1 unit of the origin, and it
        // stays there a second later.
        ReturnBack flyer = Add<ReturnBack>("Flyer");
        flyer.trs = At("F", null, 3, 0, -10);
        flyer.trs.rotation = Quaternion.LookRotation(-flyer.trs.position);
        flyer.Return();
        Run(1f, 0.004f);
        InRange(flyer.trs.position.magnitude, 0f, 1f);
        Run(1f);
        InRange(flyer.trs.position.magnitude, 0f, 1f);
    }

    [Fact]
    public void TapsAnimateModelsAndEggsTransform()
    {
        BoxCollider model = null, shell = null;
        Animator ant = null, shellAnt = null;
        ClickTip tip = null;
        EggManager eggs = null;
        ARManager ar = null;
        EggScript egg = null;
        EggScript2 egg2 = null;
        // The 0.5 s idle clip is registered under Audios/Dragon/idle; the ColliderChangeAudio
        // named Dragon must play it on the first frame.
        AddAsset("Audios/Dragon/idle", Clip("idle", 0.5f));
        Scene("Models", () =>
        {
            Add<Camera>("Camera").gameObject.tag = "MainCamera";
            ar = Ar();
            model = At("Dragon", null, 0, 0, 10).gameObject.AddComponent<BoxCollider>();
            ant = model.gameObject.AddComponent<Animator>();
            tip = model.gameObject.AddComponent<ClickTip>();
            tip.clickTip = Obj("Tip", null, false);
            model.gameObject.AddComponent<ColliderChangeAnimation>().ant = ant;
            model.gameObject.AddComponent<ColliderChangeAudio>()._name = "Dragon";
            shell = At("Shell", null, 4, 0, 10).gameObject.AddComponent<BoxCollider>();
            shell.gameObject.AddComponent<AudioSource>();
            shellAnt = shell.gameObject.AddComponent<Animator>();
            eggs = shell.gameObject.AddComponent<EggManager>();
            eggs.ant = shellAnt;
            egg = Add<EggScript>("Egg3B");
            egg.ant = egg.gameObject.AddComponent<Animator>();
            egg.Effect_Flash = Obj("Flash", null, false);
            egg.button_BianShen = Obj("BianShen", null, false);
            egg.baolongka = Obj("Long", null, false);
            egg.egg = Obj("EggModel");
            egg.clickTips = Obj("Tips", null, false);
            egg2 = Add<EggScript2>("Egg2");
            egg2.ant = egg2.gameObject.AddComponent<Animator>();
            egg2.egg = Obj("Egg2Model", null, false);
            egg2.clickTips = Obj("Tips2", null, false);
        });
        // Every animator gets count 2 and the idle state before the first frame.
        foreach (Animator a in new[] { ant, shellAnt, egg.ant, egg2.ant })
        {
            a.SetInteger("count", 2);
            a.Play("idle");
        }
        // The test adds no AudioSource to the model; the one read here comes with the model's
        // scripts.
        AudioSource voice = model.GetComponent<AudioSource>();
        Step();
        True(tip.clickTip.activeSelf && voice.isPlaying && voice.clip.name == "idle");
        // The first tap gives state 1, turns the collider off, hides the tip and stores
        // clickDragon. In roar, state is back to 0 after 0.6 s and the 0.5 s clip has ended. With
        // the collider enabled again, a tap gives 2 and plays sound, and the tip stays hidden.
        Equal(1, Tap(model));
        False(model.enabled || tip.clickTip.activeSelf);
        True(PlayerPrefs.HasKey("clickDragon"));
        ant.Play("roar");
        Run(0.6f);
        Equal(0, ant.GetInteger("state"));
        False(voice.isPlaying);
        ant.Play("idle");
        model.enabled = true;
        Equal(2, Tap(model));
        True(voice.isPlaying && !tip.clickTip.activeSelf);

        // On the shell a tap gives 1 with breakClick set and state 0. After one AddCount_Click a
        // tap gives 2 and breakTime 1; after three more a tap gives 1 with breakTime unchanged; in
        // break a tap gives 0.
        Equal(1, Tap(shell));
        True(shellAnt.GetBool("breakClick") && shellAnt.GetInteger("state") == 0);
        eggs.AddCount_Click();
        Equal(2, Tap(shell));
        Equal(1, shellAnt.GetInteger("breakTime"));
        for (int i = 0; i < 3; i++) { eggs.AddCount_Click(); }
        Equal(1, Tap(shell));
        Equal(1, shellAnt.GetInteger("breakTime"));
        shellAnt.Play("break");
        Equal(0, Tap(shell));

        // Walk hides the egg's change button and tips, and rest02-01 brings the button back.
        // BiaoShen then shows the flash; at 0.12 s the egg and card are hidden, and at 0.52 s the
        // card is shown.
        True(egg.button_BianShen.activeSelf && egg.clickTips.activeSelf && egg2.clickTips.activeSelf);
        egg.ant.Play("walk");
        Step();
        False(egg.button_BianShen.activeSelf || egg.clickTips.activeSelf);
        egg.ant.Play("rest02-01");
        Step();
        True(egg.button_BianShen.activeSelf && !egg.clickTips.activeSelf);
        egg.BiaoShen();
        True(egg.Effect_Flash.activeSelf && !egg.button_BianShen.activeSelf);
        Run(0.12f);
        False(egg.egg.activeSelf || egg.baolongka.activeSelf);
        Run(0.4f);
        True(egg.baolongka.activeSelf);
        // Close is shown first so that ClickUI reaches it. It resets the egg, flash and card, and
        // each egg stores its EggClick key suffixed with its object's name.
        ar.button_Close.SetActive(true);
        ClickUI(ar.button_Close);
        False(egg.Effect_Flash.activeSelf || egg.baolongka.activeSelf);
        True(egg.egg.activeSelf && egg.button_BianShen.activeSelf && egg2.egg.activeSelf);
        True(PlayerPrefs.HasKey("EggClickEgg3B") && PlayerPrefs.HasKey("EggClick2Egg2"));

        // These scripts are added to one AudioSource object after the scene has started and are
        // called by hand.
        AudioSource sound = Add<AudioSource>("HaiBao");
        sound.gameObject.AddComponent<Animator>();
        BaoLongHaiBao haibao = sound.gameObject.AddComponent<BaoLongHaiBao>();
        haibao.haibao = Clip("haibao", 2f);
        haibao.eat = Clip("eat", 1f);
        haibao.Eat();
        True(sound.GetComponent<Animator>().GetBool("eat"));
        haibao.PlayAudioHaiBao();
        True(sound.clip == haibao.haibao && sound.isPlaying);
        haibao.PlayAudioEat();
        Same(haibao.eat, sound.clip);
        sound.Stop();
        sound.gameObject.AddComponent<DoctorManager>().PlayAudio();
        True(sound.isPlaying);
        PlayAnimation play = sound.gameObject.AddComponent<PlayAnimation>();
        play.anim = sound.gameObject.AddComponent<Animation>();
        play.Play();
        True(play.anim.isPlaying);
        MovieEnd movie = Add<MovieEnd>("Movie");
        movie.image = Add<Image>("End", null, false);
        // SendMessage calls MovieEnd's method named SetActive, which must show the end image.
        movie.SendMessage("SetActive");
        True(movie.image.gameObject.activeSelf);
    }
}
