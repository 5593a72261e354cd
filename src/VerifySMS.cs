/*
 * Registers a phone number through LeanCloud's SMS REST endpoints. VerifyPhoneNO checks for an
 * 11-character number and posts it to request a code. VerifyCode checks the age field, posts the
 * code and number for verification, and on success passes phone and age to HomeManager, saves the
 * phone in PlayerPrefs and hides this panel. Both requests send the app id and key read from the
 * AVInitializeBehaviour in Start. A reply that parses to an empty JSON object counts as success
 * and sets the shared phoneNoRight flag.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LeanCloud;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class VerifySMS : MonoBehaviour
{
    public InputField text_phoneNO;
    public InputField text_verifyCode;
    public InputField text_userAge;
    public AVInitializeBehaviour leanCloudInfo;// 希望尽快添加LeanCloud到项目中，可以参考 https://leancloud.cn/docs/sdk_setup-unity.html

    /// <summary>
    /// These first values are replaced in Start with the ones from leanCloudInfo.
    /// </summary>
    string id = "YOUR_LEANCLOUD_APP_ID";
    string key = "YOUR_LEANCLOUD_APP_KEY";
    /// <summary>
    /// Static so that VerifyButtonTextChange can read it. It is set to true only when a reply
    /// parses to an empty object, and OnEnable clears it.
    /// </summary>
    public static bool phoneNoRight = false;
    void OnEnable()
    {
        text_phoneNO.text = string.Empty;
        text_verifyCode.text = string.Empty;
        text_userAge.text = string.Empty;
        phoneNoRight = false;
    }

    void Start()
    {
        id = leanCloudInfo.applicationID;
        key = leanCloudInfo.applicationKey;
    }

    public void VerifyPhoneNO()
    {
        string temp = text_phoneNO.text;
        // Only emptiness and length are checked, so any 11 characters pass, digits or not.
        if (string.IsNullOrEmpty(temp)||temp.Length!=11)
        {
            Messages.ShowMessage("请输入正确手机号");
        }
        else
        {
            StartCoroutine(IEVerifyPhoneNO());
        }
    }

    public void VerifyCode()
    {
        StartCoroutine(IEVerifyCode(text_verifyCode.text, text_phoneNO.text));
    }

    IEnumerator IEVerifyPhoneNO()
    {
        var headers = new Dictionary<string, string>();
        headers.Add("X-LC-Id", id);
        headers.Add("X-LC-Key", key);
        headers.Add("Content-Type", "application/json");
        var json = BuildJson(text_phoneNO.text);
        WWW www = new WWW("https://api.leancloud.cn/1.1/requestSmsCode", Encoding.UTF8.GetBytes(json), headers);
        // Yielding on the WWW waits for the request to finish before its text is read.
        yield return www;
        // ReturnCode's result is compared with its own success string. An empty reply object leads
        // to the prompt for the code, and any error text from the server is shown unchanged.
        if (ReturnCode(www.text) == "验证成功")
        {
            Messages.ShowMessage("请输入验证码");
        }
        else
        {
            Messages.ShowMessage(ReturnCode(www.text));
        }
        Debug.Log(ReturnCode(www.text));
    }

    IEnumerator IEVerifyCode(string code, string phoneNo)
    {
        int _age;
        // The age is parsed before any request, so a non-numeric age stops with a message and
        // makes no network call.
        if (!int.TryParse(text_userAge.text, out _age))
        {
            Messages.ShowMessage("请输入正确年龄");
        }
        else
        {
            var headers = new Dictionary<string, string>();
            headers.Add("X-LC-Id", id);
            headers.Add("X-LC-Key", key);
            headers.Add("Content-Type", "application/json");
            // The body repeats the phone number that is also in the URL query.
            var json = BuildJson(phoneNo);
            WWW www = new WWW(string.Format("https://api.leancloud.cn/1.1/verifySmsCode/{0}?mobilePhoneNumber={1}", code, phoneNo), Encoding.UTF8.GetBytes(json), headers);
            yield return www;
            var retrunText = www.text;
            Debug.Log(ReturnUser(retrunText));
            // ReturnUser is true only for an empty JSON object; a reply with any field counts as
            // failure.
            if (ReturnUser(retrunText))
            {
                HomeManager.instance.VerifyPhone(phoneNo);
                HomeManager.instance.AdduserAge(_age);
                PlayerPrefs.SetString("userPhone", phoneNo);
                gameObject.SetActive(false);
            }
            else
            {
                Messages.ShowMessage("注册失败");
            }
        }
     }

    string BuildJson(string _phoneNo)
    {
        JsonData jd = new JsonData
        {
            ["mobilePhoneNumber"] = _phoneNo,
        };
        return jd.ToJson();
    }

    string ReturnCode(string json)
    {
        if (string.IsNullOrEmpty(json))
        {
            return "验证失败";
        }
        JsonData jd = JsonMapper.ToObject(json);

        // An object with no fields, such as {}, has Count 0 and means success. Otherwise the error
        // field, if present, becomes the message.
        if (jd.Count == 0)
        {
            phoneNoRight = true;
            return "验证成功";
        }
        else
        {
            if (jd["error"] != null)
            {
                return (string)jd["error"];
            }
            else
            {
                return "验证失败";
            }
        }
    }

    bool ReturnUser(string json)
    {
        if (string.IsNullOrEmpty(json))
        {
            return false;
        }

        JsonData jd = JsonMapper.ToObject(json);
        if (jd.Count == 0)
        {
            phoneNoRight = true;
            return true;
        }
        else
        {
            return false;
        }
    }
}
