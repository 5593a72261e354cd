/*
 * Builds the dinosaur escape scene, the New Year beast scene and the VR meteor scene in code, then
 * checks how each game behaves as time passes. Each test passes a setup callback to Scene, calls
 * Step once so the scene's startup code runs, then drives play through button handlers, moved
 * transforms, joystick input or Run for simulated seconds. Dino() wires the player, the dinosaur,
 * the home trigger, the clock and the score panel into one DinoGameManager, and both escape tests
 * share it. Checks read positions, animator parameters, panel visibility and sprites.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.EngineHost;

// The dinosaur escape game, the New Year beast game and VR meteor shooting.
public class ChaseGameTests : GameTest
{
    /// <summary>
    /// Returns the collider so callers can chain a size or position. The enemy and home boxes are
    /// triggers, so the player overlaps them instead of being blocked.
    /// </summary>
    static BoxCollider Box(GameObject go, bool trigger = false)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// Makes n Image objects named I0 onward. They serve as the clock's four digit images and the
    /// score panel's three stars.
    /// </summary>
    static Image[] Images(int n)
    {
        return Enumerable.Range(0, n).Select(i => Add<Image>("I" + i)).ToArray();
    }

    // Player at the origin facing the dinosaur at z 10, home at z -10.
    static DinoGameManager Dino()
    {
        DinoGameManager m = null;
        Scene("DinoGame", () =>
        {
            // The bullet prefab's first child starts inactive and marks a hit; the tests expect it
            // to be switched on once a bullet lands.
            GameObject bullet = MakePrefab("Prefabs/Bullet");
            Obj("Hit", bullet.transform, false);
            bullet.AddComponent<Bullet>();
            ARManager ar = Add<ARManager>("ARManager");
            ar.button_Close = ar.button_Camera = Obj("Close", null, false);
            m = Add<DinoGameManager>("DinoGame");
            m.joystic = Add<ETCJoystick>("Joystick");
            m.ui_Element = Obj("UI", null, false);
            m.clock = Add<ClockBehaviour>("Clock", m.ui_Element.transform);
            m.clock.timeImg = Images(4);
            // Ten digit sprites; after a replay the test reads the clock images back as indices
            // into this array.
            m.clock.number = Enumerable.Range(0, 10).Select(i => new Sprite()).ToArray();
            m.panel_Begin = Obj("Begin", null, false);
            m.panel_Instructions = Obj("Instructions", null, false);
            m.panel_Pause = Obj("Pause", null, false);
            m.readyText = Obj("Ready", null, false);
            EscapeGameScore score = Add<EscapeGameScore>("Score", null, false);
            score.winPanel = Obj("Win", null, false);
            score.lostPanel = Obj("Lost", null, false);
            score.lightStar = new Sprite();
            score.stars = Images(3);
            m.panel_Score = score.gameObject;
            Player p = m._player = Add<Player>("Player", null, false);
            Box(p.gameObject);
            p.gun = Obj("Gun", p.transform).transform;
            p.bloodUI_root = Obj("Blood").transform;
            // Five blood markers, one per life point. Losing a point hides the marker at that
            // index, so at 4 blood child 4 is hidden.
            for (int i = 0; i < 5; i++) { Obj("B" + i, p.bloodUI_root); }
            GameObject enemy = Obj("Enemy", null, false);
            enemy.transform.position = new Vector3(0, 0, 10);
            // Speed 2 puts the dinosaur at about z 8 one second after its countdown ends, which is
            // the 7.5 to 8.5 range the test checks.
            enemy.AddComponent<NavMeshAgent>().speed = 2;
            enemy.AddComponent<Animator>();
            Box(enemy, true);
            EnemyAI ai = m._dinoAI = enemy.AddComponent<EnemyAI>();
            ai.target_player = m.m_Player = p.transform;
            ai.joystick = m.joystic;
            ai.ice = Obj("Ice", enemy.transform, false);
            // The ice starts fully transparent; freezing is detected by its alpha reaching 1.
            ai.ice.AddComponent<MeshRenderer>().material.color = Color.clear;
            m.m_Enemy = enemy.transform;
            m.playerStartPostion = Obj("PlayerStart").transform;
            m.enemyStartPostion = Obj("EnemyStart").transform;
            // The start point copies the enemy's z 10, which replay and BackToStartGame restore.
            m.enemyStartPostion.position = enemy.transform.position;
            Box(Add<GameHome>("Home").gameObject, true).transform.position = new Vector3(0, 0, -10);
        });
        // One step lets the scene's startup code run before any button is pressed.
        Step();
        return m;
    }

    /// <summary>
    /// Goes from the begin panel through the instructions into play. The step between the two calls
    /// lets a frame pass after the start handler runs.
    /// </summary>
    static void Enter(DinoGameManager m)
    {
        m.Button_StartGame();
        Step();
        m.Button_EnterGame();
    }

    [Fact]
    public void EscapeGameCountsDownChasesFreezesBitesAndIsWonAtHome()
    {
        DinoGameManager m = Dino();
        Assert.True(m.panel_Begin.activeSelf);
        m.Button_StartGame();
        Assert.True(m.panel_Instructions.activeSelf && m._dinoAI.gameObject.activeSelf);
        m.Button_JustLook();
        Assert.False(m._player.gameObject.activeSelf || m._dinoAI.gameObject.activeSelf);
        Enter(m);
        // Countdown: at 2.9 s the dinosaur is still at z 10 and the joystick is off. By 4.1 s it
        // is in Run and has covered about 2 units.
        Run(2.9f);
        Assert.True(m.m_Enemy.position.z == 10 && !m.joystic.activated);
        Run(1.2f);
        Assert.Equal(DinoState.Run, m.dinoState);
        Assert.InRange(m.m_Enemy.position.z, 7.5f, 8.5f);

        // The bullet stops half a unit short of where the dinosaur stood when it was fired. It
        // then shows its hit marker and freezes the dinosaur.
        float firedAt = m.m_Enemy.position.z;
        m._player.Fire();
        Run(0.6f);
        Bullet bullet = Object.FindObjectOfType<Bullet>();
        Assert.Equal(firedAt - 0.5f, bullet.transform.position.z, 3);
        Assert.True(bullet.transform.GetChild(0).gameObject.activeSelf && m.dinoState == DinoState.Frozen);
        Assert.Equal(1f, m._dinoAI.ice.GetComponent<MeshRenderer>().material.color.a);
        // The freeze holds the position for at least 2 s and ends by 2.6 s, when running resumes
        // and the ice hides.
        float frozenAt = m.m_Enemy.position.z;
        Run(2f);
        Assert.Equal(frozenAt, m.m_Enemy.position.z);
        Run(0.6f);
        Assert.True(m.dinoState == DinoState.Run && !m._dinoAI.ice.activeSelf);

        // After 4.5 s more the dinosaur reaches the player at the origin and bites once: Eat
        // state, blood drops from 5 to 4, and marker 4 is hidden.
        Run(4.5f);
        Assert.True(m.dinoState == DinoState.Eat && m._player.Blood == 4 && !m._player.bloodUI_root.GetChild(4).gameObject.activeSelf);
        // The player moves first to z -5 and then onto the home trigger at z -10, which wins the
        // game and pauses the clock.
        m.m_Player.position = new Vector3(0, 0, -5);
        Step();
        m.m_Player.position = new Vector3(0, 0, -10);
        Step();
        EscapeGameScore score = m.panel_Score.GetComponent<EscapeGameScore>();
        Assert.True(m.panel_Score.activeSelf && score.winPanel.activeSelf && m.clock.IsPause);
        // With 4 of 5 blood left, the win lights two of the three stars.
        Assert.Equal(new[] { score.lightStar, score.lightStar, null }, score.stars.Select(s => s.sprite));
        // Turning the manager off and on after a win and then waiting leaves it in Win, with the
        // pause panel hidden.
        m.enabled = false;
        m.enabled = true;
        Run(3.1f);
        Assert.True(m.dinoState == DinoState.Win && !m.panel_Pause.activeSelf);

        // AddBlood raises 4 to 5 and shows marker 4 again. The second call after replay, made at
        // full blood, stays at 5.
        m._player.AddBlood();
        Assert.True(m._player.Blood == 5 && m._player.bloodUI_root.GetChild(4).gameObject.activeSelf);
        m.Button_ReplayGame();
        m._player.AddBlood();
        Assert.True(m.m_Player.position.z == 0 && m.m_Enemy.position.z == 10 && m._player.Blood == 5 && m._player.bloodUI_root.GetChild(4).gameObject.activeSelf && !m.panel_Score.activeSelf);
        // Replay resets the four clock images to the digits 1, 0, 0, 0.
        Assert.Equal(new[] { 1, 0, 0, 0 }.Select(d => m.clock.number[d]), m.clock.timeImg.Select(i => i.sprite));
        Run(3.1f);
        Assert.Equal(DinoState.Run, m.dinoState);

        // Pausing freezes the dinosaur and the clock. After resuming, Run returns within 3.1 s.
        m.Button_PauseGame();
        Assert.True(m.panel_Pause.activeSelf && m.clock.IsPause && m.dinoState == DinoState.Frozen);
        m.Button_ResumeGame();
        Run(3.1f);
        Assert.True(!m.panel_Pause.activeSelf && !m.clock.IsPause && m.dinoState == DinoState.Run);

        m.BackToStartGame();
        Assert.True(m.m_Enemy.position.z == 10 && m.dinoState == DinoState.Frozen);
    }

    [Fact]
    public void EscapeGameIsLostByBitesOrTimeAndScoresByBloodAndTime()
    {
        DinoGameManager m = Dino();
        // Star scores with 5 as the full blood and 600 as the total time. Full blood at 400 gives
        // 3 stars, at 250 gives 2 and at 150 gives 1. Blood 4 at 400 gives 2, blood 3 at 300 gives
        // 1 and blood 2 at 500 gives 1. Zero blood, or zero time, gives 0.
        System.Func<int, float, int> stars = (blood, time) => m.GetGameScore(blood, 5, time, 600);
        Assert.Equal(new[] { 3, 2, 1, 2, 1, 1, 0, 0 }, new[] { stars(5, 400), stars(5, 250), stars(5, 150), stars(4, 400), stars(3, 300), stars(2, 500), stars(0, 500), stars(5, 0) });
        Enter(m);
        // A bullet fired through a separate ShotScript from the player's gun shows its hit marker
        // within 0.5 s, while the ice stays hidden.
        ShotScript shot = Add<ShotScript>("Shot");
        shot.gun = m._player.gun;
        shot.Shot();
        Run(0.5f);
        Assert.True(Object.FindObjectOfType<Bullet>().transform.GetChild(0).gameObject.activeSelf && !m._dinoAI.ice.activeSelf);

        // With the dinosaur placed 1 unit from the player, 12 s of bites drain all 5 blood and
        // show the lost panel, not the win panel.
        m.m_Enemy.position = new Vector3(0, 0, 1);
        Run(12f);
        EscapeGameScore score = m.panel_Score.GetComponent<EscapeGameScore>();
        Assert.True(m._player.Blood == 0 && m.panel_Score.activeSelf && score.lostPanel.activeSelf && !score.winPanel.activeSelf);

        m.Button_ReplayGame();
        // With the dinosaur parked at z 5000 so it cannot bite, running 601 s in 0.5 s steps
        // passes 600 s and ends in a loss.
        m.m_Enemy.position = new Vector3(0, 0, 5000);
        Run(601f, 0.5f);
        Assert.True(m.panel_Score.activeSelf && score.lostPanel.activeSelf && !score.winPanel.activeSelf);
    }

    [Fact]
    public void NewYearBeastRunsIsTamedByHitsAndHandsOverToTheSmallOne()
    {
        Year_YinzhangContorl y = null;
        Year_NianShouControl big = null;
        Year_XiaonianshouControl small = null;
        ETCJoystick joy = null;
        Scene("Year", () =>
        {
            // The message panel and its text are the same object; the taming message is later
            // found by its name.
            Messages messages = Add<Messages>("Messages");
            messages.mesPanel = (messages.text = Add<Text>("MessageText")).gameObject;
            joy = Add<ETCJoystick>("Joystick");
            joy.tmSpeed = 4;
            y = Add<Year_YinzhangContorl>("Yinzhang");
            // With life 10, the bar shows life in tenths, so 9 reads as 0.9.
            y.danianshouLife = 10;
            y.nianshouUI = Obj("NianUI");
            y.xiaoNianshouUI = Obj("XiaoUI", null, false);
            y.baozhaji = Obj("Baozhaji", null, false);
            y.xuetiao = Add<Slider>("Bar");
            y.closeBtn = Add<Button>("Close");
            // The chick UI, the effect and the chick share one object, so the close reset can be
            // checked through chick alone.
            y.chickUI = y.texiao = y.chick = Obj("Chick");
            y.nianshou = Obj("Nianshou", y.transform);
            Obj("Model", y.nianshou.transform);
            y.nianshou.transform.rotation = Quaternion.Euler(0, 180, 0);
            y.nianshou.AddComponent<NavMeshAgent>();
            y.nianshou.AddComponent<Animator>();
            y.nianshou.AddComponent<AudioSource>();
            Box(y.nianshou);
            big = y.nianshou.AddComponent<Year_NianShouControl>();
            big.target = Obj("Target", y.transform).transform;
            big.target.position = new Vector3(0, 0, 3);
            y.xiaonianshou = Obj("Xiao", y.transform, false);
            y.xiaonianshou.AddComponent<Animator>();
            y.xiaonianshou.AddComponent<AudioSource>();
            small = y.xiaonianshou.AddComponent<Year_XiaonianshouControl>();
            small.joystic = joy;
        });
        Step();
        NavMeshAgent agent = big.GetComponent<NavMeshAgent>();
        Animator ant = big.GetComponent<Animator>();
        ant.Play("run");
        // While the run animation plays, SetSpeed ramps the agent from 0.2 on the first frame to
        // 1.1 on the next.
        big.SetSpeed();
        Step();
        Assert.Equal(0.2f, agent.speed);
        Step();
        Assert.Equal(1.1f, agent.speed);
        // The beast reaches the target at z 3 and its agent speed drops to 0.
        Run(3f);
        Assert.Equal(3f, big.transform.position.z, 2);
        Assert.Equal(0f, agent.speed, 3);
        // PlayAudio loads the clip from Year/AR/Yinzhang/ plus the given name and plays it on a
        // loop.
        AddAsset("Year/AR/Yinzhang/BigRun", AudioClip.Create("BigRun", 9, 1, 1, false));
        big.PlayAudio("BigRun");
        AudioSource audio = big.GetComponent<AudioSource>();
        Assert.True(audio.isPlaying && audio.loop);

        // A trigger tagged bianpao costs 1 life (bar 0.9), sets hit and stops the running audio.
        GameObject cracker = Obj("Cracker");
        cracker.tag = "bianpao";
        Box(cracker, true).transform.position = big.transform.position;
        Step();
        Assert.True(y.danianshouLife == 9 && Mathf.Approximately(y.xuetiao.value, 0.9f) && ant.GetBool("hit") && !audio.isPlaying);
        ant.SetBool("hit", false);
        // An untagged trigger costs 2 life, taking 9 to 7 (bar 0.7), without setting hit.
        GameObject stone = Obj("Stone");
        Box(stone, true).transform.position = big.transform.position;
        Step();
        Assert.True(y.danianshouLife == 7 && Mathf.Approximately(y.xuetiao.value, 0.7f) && !ant.GetBool("hit"));
        // Each deactivate and reactivate makes the stone enter again: 7, 5, 3, 1, -1. By then die
        // is set, the bar sits at 0 and the beast UI is hidden.
        for (int i = 0; i < 4; i++)
        {
            stone.SetActive(false);
            Step();
            stone.SetActive(true);
            Step();
        }
        Assert.True(ant.GetBool("die") && y.xuetiao.value == 0 && !y.nianshouUI.activeSelf);
        // A further hit after taming leaves life at -1 and shows the taming message.
        stone.SetActive(false);
        Step();
        stone.SetActive(true);
        Step();
        Assert.Equal(-1, y.danianshouLife);
        Assert.Equal("驯化成功！", GameObject.Find("MessageText").GetComponent<Text>().text);
        // About 4.8 s after taming, the beast's model child is hidden.
        Run(4.8f);
        Assert.False(big.transform.GetChild(0).gameObject.activeSelf);

        // The handover hides the big beast, shows the small one's UI and puts the small beast
        // where the big one stood.
        big.OpenXiaonianshou();
        Assert.True(!big.gameObject.activeSelf && y.xiaoNianshouUI.activeSelf);
        Assert.Equal(big.transform.position, small.transform.position);
        Step();
        Animator sa = small.GetComponent<Animator>();
        sa.Play("idle");
        // In idle, a thumb at (0, -0.5) gives walk-run blend 0.5 and turn 1.
        joy.MoveThumb(0, -0.5f);
        Step();
        Assert.Equal(new[] { 0.5f, 1f }, new[] { sa.GetFloat("Blend_walk-run"), sa.GetFloat("Turn_left-right") });
        // In rest02, the small beast turns the joystick off and sets the blend to 0.
        sa.Play("rest02");
        Step();
        Assert.True(!joy.activated && sa.GetFloat("Blend_walk-run") == 0);
        sa.Play("idle");
        joy.ReleaseThumb();
        // Five ChangeAction calls leave both count and idle at 1.
        for (int i = 0; i < 5; i++) { small.ChangeAction(); }
        Assert.Equal(new[] { 1, 1 }, new[] { sa.GetInteger("count"), sa.GetInteger("idle") });
        // Return turns the joystick off and walks the small beast back to its parent's origin
        // within 2.6 s. It then turns the joystick on again with blend 0.
        small.Return();
        Step();
        Assert.False(joy.activated);
        Run(2.6f);
        Assert.Equal(0f, small.transform.localPosition.magnitude, 3);
        Assert.True(joy.activated && sa.GetFloat("Blend_walk-run") == 0);

        // Close resets life to 10 and the bar to 1, shows baozhaji, and hides the small beast and
        // the chick.
        ClickUI(y.closeBtn.gameObject);
        Assert.True(y.danianshouLife == 10 && y.xuetiao.value == 1 && y.baozhaji.activeSelf && !y.xiaonianshou.activeSelf && !y.chick.activeSelf);
        // RandomTarget picks a point at least 1 from the origin and no more than 2 away on x and
        // z.
        big.RandomTarget();
        Vector3 t = big.target.position;
        Assert.True(t.magnitude >= 1 && Mathf.Abs(t.x) <= 2 && Mathf.Abs(t.z) <= 2);
    }

    [Fact]
    public void MeteorsFallOnTheHeadEnergyRefillsAndPooledBallsFly()
    {
        Spaces_StoneSpawner spawner = null;
        Spaces_ShootStoneEnergy energy = null;
        TestRay gun = null;
        GameObject ball = null;
        Scene("VR_Meteor", () =>
        {
            GameObject stone = MakePrefab("Stone");
            Box(Obj("yunshi", stone.transform));
            Spaces_PlayerHeadController head = Add<Spaces_PlayerHeadController>("Head");
            // A head trigger 3 units across at the origin catches stones falling from the spawn
            // points at x -1 and x 1.
            Box(head.gameObject, true).size = Vector3.one * 3;
            head.explision = MakePrefab("Boom");
            spawner = Add<Spaces_StoneSpawner>("Spawner");
            spawner.stone = stone;
            spawner.num = 2;
            Obj("P0", spawner.transform).transform.position = Vector3.left;
            Obj("P1", spawner.transform).transform.position = Vector3.right;
            energy = Add<Spaces_ShootStoneEnergy>("Energy");
            energy.scrollBar = Add<Scrollbar>("EnergyBar");
            energy.readyText = Add<Text>("ReadyText");
            gun = Add<TestRay>("Gun");
            // The gun faces +x and fires balls at speed 10.
            gun.transform.rotation = Quaternion.Euler(0, 90, 0);
            gun.ballSpeed = 10;
            gun.myCamera = Add<Camera>("Camera");
            ball = MakePrefab("Ball");
            ball.AddComponent<Rigidbody>();
        });
        Step();
        // No stone exists yet at 1.4 s, while the energy bar has climbed to 0.71.
        Run(1.4f);
        Assert.Null(GameObject.Find("Stone(Clone)"));
        Assert.Equal(0.71f, energy.scrollBar.size, 2);
        // By 2.6 s a stone has fallen from one spawn point, scaled between 0.4 and 1.2. On hitting
        // the head its yunshi child hides, an explosion spawns at its position, energy is full and
        // the ready text shows.
        Run(1.2f);
        GameObject fallen = GameObject.Find("Stone(Clone)");
        Assert.Equal(1f, Mathf.Abs(fallen.transform.position.x));
        Assert.InRange(fallen.transform.localScale.x, 0.4f, 1.2f);
        Assert.False(fallen.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(fallen.transform.position, GameObject.Find("Boom(Clone)").transform.position);
        Assert.True(energy.scrollBar.size == 1 && energy.readyText.gameObject.activeSelf);
        // UseEnergy empties the bar within one frame and hides the ready text.
        Spaces_ShootStoneEnergy.UseEnergy();
        Step();
        Assert.True(energy.scrollBar.size < 0.05f && !energy.readyText.gameObject.activeSelf);
        // After 12 s more no stone is left, now_num reads 2, and one vibration is logged per stone
        // that hit the head.
        Run(12f);
        Assert.True(GameObject.Find("Stone(Clone)") == null && spawner.now_num == 2);
        Assert.Equal(2, LogLines.Count(l => l.Contains("Handheld.Vibrate")));

        MoveMouse(new Vector2(960, 540));
        Step();
        // The ball flies along +x at speed 10, so after 1 s it is at x 10 and z 0.3.
        gun.Shoot(ball);
        Run(1f);
        GameObject shot = GameObject.Find("Ball(Clone)");
        Assert.Equal(10f, shot.transform.position.x, 2);
        Assert.Equal(0.3f, shot.transform.position.z, 2);
        // After 3.1 s more the ball is deactivated. The next Shoot reactivates that same object at
        // x 0 instead of making a new one.
        Run(3.1f);
        Assert.False(shot.activeSelf);
        gun.Shoot(ball);
        Assert.True(shot.activeSelf && shot.transform.position.x == 0);
    }
}
