/*
 * Once clicked, turns the send-code button into a 60-second countdown, but only while
 * VerifySMS.phoneNoRight is true. The button and its text are restored when the time runs out or
 * the object is enabled again.
 */
using UnityEngine;
using UnityEngine.UI;

public class VerifyButtonTextChange : MonoBehaviour
{
    public Button button;
    public Text text;
    bool counting = false;
    float nowTime = 60.0f;

    public void ClickButton()
    {
        counting = true;
        nowTime = 60.0f;
    }

    void OnEnable()
    {
        text.text = "发送验证码";
        button.interactable = true;
        counting = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (counting && VerifySMS.phoneNoRight)
        {
            button.interactable = false;
            nowTime -= Time.deltaTime;
            text.text = (int)nowTime + string.Empty;
        }
        // This check also runs when not counting. After one countdown, nowTime stays at or below
        // zero, so the reset repeats each frame until ClickButton sets it back to 60.
        if (nowTime <= 0)
        {
            text.text = "发送验证码";
            button.interactable = true;
            counting = false;
        }
    }
}
