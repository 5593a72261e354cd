/*
 * Runs a chase mini-game between a player and a dinosaur AI. It steps from the begin and
 * instructions panels into play and pauses when disabled or when the pause button is pressed. On
 * Lost or Win it stops the clock and shows a score of 0 to 3 stars. dinoState is shared with
 * ClockBehaviour, which sets Lost when time runs out, and PauseGame stops Pause from overwriting a
 * finished result. Replay and BackToStartGame put both actors back on their start transforms and
 * reset the clock and blood.
 */
using UnityEngine;
using UnityEngine.AI;

public class DinoGameManager : MonoBehaviour
{
    public static DinoGameManager instance;

    public Transform m_Player;
    public Transform m_Enemy;
    public bool GameStart
    {
        get
        {
            return gameStart;
        }

        set
        {
            gameStart = value;
        }
    }

    public DinoState dinoState = DinoState.Frozen;
    public ETCJoystick joystic;

    public ClockBehaviour clock;
    public EnemyAI _dinoAI;
    public Player _player;

    //UI界面
    public GameObject ui_Element;
    public GameObject panel_Begin;
    public GameObject panel_Instructions;
    public GameObject panel_Pause;
    public GameObject panel_Score;
    public GameObject readyText;

    //重登起点
    public Transform playerStartPostion;
    public Transform enemyStartPostion;
    private bool gameStart = false;




    private void Awake()
    {
        instance = this;
    }

    private void OnEnable()
    {
        // Returning mid-game resumes the AI only if it was running. A paused or finished game
        // waits for its panel buttons, and before the first game the begin panel shows again.
        if (GameStart)
        {
            if (dinoState != DinoState.Pause && dinoState != DinoState.Lost && dinoState != DinoState.Win)
            {
                Debug.Log("StartGame");
                _dinoAI.Resume();
            }
        }
        else
        {

            panel_Begin.SetActive(true);
        }



    }

    private void OnDisable()
    {
        if (GameStart)
        {
            // Hiding the scene mid-game opens the pause panel, so it is waiting on return.
            if (dinoState != DinoState.Lost && dinoState != DinoState.Win)
                Button_PauseGame();
        }


    }

    private void Start()
    {

    }

    private void Update()
    {
        // This runs every frame while the game is finished, so the score is recomputed from the
        // current blood and time each frame.
        if (dinoState == DinoState.Lost || dinoState == DinoState.Win)
        {
            //计时停止 显示分数
            PauseGame();
            panel_Score.SetActive(true);
            int score = GetGameScore(_player.Blood, _player.Max_blood, clock.NowTime_Second, clock.MaxTime_Second);
            panel_Score.GetComponent<EscapeGameScore>().SetScore(score);

        }
    }

    //获取分数 最高3
    //根据还剩余多少血和游戏总时间
    public int GetGameScore(int blood, int maxBlood, float timeSecond, float max_timeSecond)
    {
        // Examples with max time 600: full blood with 400 s left gives 3, with 300 s gives 2, with
        // 100 s gives 1. Blood of 3 or more but below max with 400 s left gives 2. Time 0 or blood
        // 0 gives 0, and blood 1 or 2 below max gives 1.
        int score = 0;

        //时间到了
        if (timeSecond == 0)
        {
            score = 0;
        }

        else if (blood == 0)
        {
            score = 0;
        }
        else if (blood == maxBlood)
        {
                //时间是 2/3以上 3颗星
            if (timeSecond >= 0.66f * max_timeSecond)
            {
                score = 3;

            }
            //时间是1/3 - 2/3 2颗星
            else if (timeSecond >= 0.33f * max_timeSecond && timeSecond < 0.66f * max_timeSecond)
            {
                score = 2;

            }
            //时间是1/3以下 1颗星
            else
            {
                score = 1;
            }
        }
        else if (blood >= 3 && blood < maxBlood)
        {
            //时间是2/3以上 2颗星
            if (timeSecond >= 0.66f * max_timeSecond)
            {
                score = 2;

            }
            //时间是2/3以下 1颗星
            else
            {
                score = 1;
            }
        }
        else
        {
            //1颗星
            score = 1;
        }

        return score;
    }


    //开始游戏--能操控边走边玩
    public void Button_StartGame()
    {
            panel_Begin.SetActive(false);
        panel_Instructions.SetActive(true);

        _player.gameObject.SetActive(true);
        _dinoAI.gameObject.SetActive(true);
    }
    //游览--禁用人机
    public void Button_JustLook()
    {
        panel_Begin.SetActive(false);

        _player.gameObject.SetActive(false);
        _dinoAI.gameObject.SetActive(false);

    }

    //进入游戏
    public void Button_EnterGame()
    {
        panel_Instructions.SetActive(false);
        ui_Element.SetActive(true);



        // GameStart stays true from here on, so later enables resume play instead of showing the
        // begin panel.
        GameStart = true;
        ARManager.instance.SetButtonCamerCloseEnable(true, true);
        _dinoAI.Resume();

        // Turning it off first makes the activation a fresh enable, even if it was already on.
        readyText.SetActive(false);
        readyText.SetActive(true);
    }

    //暂停游戏
    public void Button_PauseGame()
    {
        panel_Pause.SetActive(true);
        PauseGame();
    }

    //暂停游戏---非按钮
    public void PauseGame()
    {
        // The clock and the AI are frozen even after a win or loss, which Update relies on each
        // frame.
        DinoState endState = dinoState;
        if (dinoState!=DinoState.Lost && dinoState!=DinoState.Win)
        dinoState = DinoState.Pause;
        clock.IsPause = true;
        _dinoAI.Pause();
        // The dinosaur's pause freezes it; a won or lost game keeps its result.
        if (endState == DinoState.Lost || endState == DinoState.Win) dinoState = endState;


    }

    //继续游戏
    public void Button_ResumeGame()
    {
        panel_Pause.SetActive(false);
        _dinoAI.Resume();

        readyText.SetActive(false);
        readyText.SetActive(true);
    }

    //重新开始游戏
    public void Button_ReplayGame()
    {
        // Frozen marks the new round as not yet running. The NavMeshAgent is turned off while both
        // actors are placed directly on their start transforms.
        dinoState = DinoState.Frozen;
        _dinoAI.GetComponent<NavMeshAgent>().enabled = false;

        m_Player.position = playerStartPostion.position;
        m_Enemy.position = enemyStartPostion.position;

        m_Player.rotation = playerStartPostion.rotation;
        m_Enemy.rotation = enemyStartPostion.rotation;

        panel_Score.SetActive(false);
        clock.ReturnTime();
        _player.ReturnBlood();
        _dinoAI.Resume();


        //重新显示准备提示
        readyText.SetActive(false);
        readyText.SetActive(true);
    }

    //还原场景，重置时间及血量
    public void BackToStartGame()
    {
        // Does the same reset as replay, but leaves dinoState and the score panel as they are and
        // ends with the AI paused instead of resumed.
        _dinoAI.GetComponent<NavMeshAgent>().enabled = false;

        m_Player.position = playerStartPostion.position;
        m_Enemy.position = enemyStartPostion.position;

        m_Player.rotation = playerStartPostion.rotation;
        m_Enemy.rotation = enemyStartPostion.rotation;

        clock.ReturnTime();
        _player.ReturnBlood();
        _dinoAI.Pause();

        //重新显示准备提示
        readyText.SetActive(false);
        readyText.SetActive(true);
    }

    public void Button_ExitGame()
    {

    }
}
