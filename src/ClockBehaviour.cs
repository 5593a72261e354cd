/*
 * Counts a 600-second game timer down in Update and draws it as four digit sprites, minutes then
 * seconds. DinoGameManager pauses it through IsPause and reads NowTime_Second and MaxTime_Second
 * for scoring. When the time hits zero, the clock sets that manager's state to Lost on every
 * frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ClockBehaviour : MonoBehaviour
{
    private float maxTime_Second =600; //秒
    private float nowTime_Second =600;
    private bool isPause = false;
    public float MaxTime_Second
    {
        get
        {
            return maxTime_Second;
        }
    }
    public float NowTime_Second
    {
        get
        {
            return nowTime_Second;
        }
    }
    public bool IsPause
    {
        get
        {
            return isPause;
        }

        set
        {
            isPause = value;
        }
    }

    public Image[] timeImg = new Image[4];
    public Sprite[] number = new Sprite[10];

    void Start()
    {
    }


    //重置一次游戏
    public void ReturnTime()
    {
        // Full time is restored and drawn before unpausing, so the display reads 1000 straight
        // away.
        nowTime_Second = maxTime_Second;
        string str = Format();
        SetSprite(str);

        IsPause = false;

    }


    /// <summary>
    /// A one-second-step form of the countdown that stops its loop after marking the game Lost at
    /// zero.
    /// </summary>
    IEnumerator Clock()
    {

        while (nowTime_Second >= 0)
        {

            if (nowTime_Second == 0)
            {
                //游戏结束

                Debug.Log("Game Over");
                DinoGameManager.instance.dinoState = DinoState.Lost;
                break;
            }

            if (!IsPause)
            {
                nowTime_Second -= 1;
                string str = Format();
                SetSprite(str);
            }

            yield return new WaitForSeconds(1);

        }


    }
    private void Update()
    {
        if (nowTime_Second==0){
            //游戏结束

            Debug.Log("Game Over");
            DinoGameManager.instance.dinoState = DinoState.Lost;
        }

        if (!IsPause)
        {
            // The timer drops by frame time and is clamped at zero, so the zero check above fires
            // from the next frame onward.
            nowTime_Second -= Time.deltaTime;
            if (nowTime_Second < 0)
                nowTime_Second = 0;
            string str = Format();
            SetSprite(str);
        }
    }

    //格式转化
    string Format()
    {
        string minuteStr = string.Empty;
        string secondStr = string.Empty;

        //分
        int minuteNum = (int)nowTime_Second / 60;
        if (minuteNum < 10)
        {
            minuteStr = "0" + minuteNum;
        }
        else
        {
            minuteStr = minuteNum.ToString();
        }

        //秒
        float second = nowTime_Second % 60;
        if (second < 10)
        {
            secondStr = "0" + second;
        }
        else
        {
            secondStr = second.ToString();
        }
        return minuteStr + secondStr;
    }

    void SetSprite(string str)
    {

        // Only the first timeImg.Length characters are read, so with four images any fraction
        // after the seconds digits is ignored; each character read must be a digit 0-9 to index
        // number.
        for (int i = 0; i < timeImg.Length; i++)
        {
            int result = int.Parse(str[i].ToString());
            timeImg[i].sprite = number[result];

        }


    }
}
