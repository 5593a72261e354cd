/*
 * Authorises this device against a QR code and registers a phone number, both through LeanCloud
 * records. VerifyQRCode looks the code up and keeps the record's object id and version name. It
 * then adds this device id to the record's device array, unless the id is already there or three
 * devices are listed. On success it writes License- plus the version name to PlayerPrefs.
 * VerifyPhoneNO uses that object id to fetch from the Authorization class, adds the phone to its
 * phone array (capped at ten) and saves a separate RegisteredUser record. The device and phone
 * lists are kept in fields and written back whole.
 */
using System.Collections.Generic;
using UnityEngine;
using LeanCloud;
using System.Linq;
using System;

/// <summary>
/// Holds the values that PostPhoneNo() copies into a RegisteredUser record.
/// </summary>
public class User
{
    public string phoneNumber { get; set; }
    public string deviceId { get; set; }
    public string deviceInfo { get; set; }
    public string authorization_Code { get; set; }
    public int age { get; set; }
}

public class VerifyUser : MonoBehaviour
{
    /// <summary>
    /// Holds the device ids merged from the server plus this device. PostUserId writes the whole
    /// list back.
    /// </summary>
    List<object> QRCodes = new List<object>();
    List<object> phoneNumbers = new List<object>();
    /// <summary>
    /// Set by a successful VerifyQRCode. VerifyPhoneNO, PostUserId and PostPhoneNo all fetch by it,
    /// so VerifyQRCode must have found a record first.
    /// </summary>
    string objectID;
    int availableCount;
    /// <summary>
    /// Static and set from the found record. It forms the License- PlayerPrefs key and picks the
    /// display name.
    /// </summary>
    public static string versionName;
    public User user = new User();

    void Start()
    {
        user.deviceId = HomeManager.deviceId;
        user.deviceInfo = HomeManager.deviceInfo;
    }

    public void RequestSMSCodeWithCustomParameters()
    {
    }

    public void VerifySMSCode(string _code)
    {
        Debug.Log("verified");
    }

    public void VerifyQRCode(string _QRCode)
    {
        user.authorization_Code = _QRCode;
        AVQuery<AVObject> query = new AVQuery<AVObject>("Authorization_WiKi").WhereEqualTo("authorization_Code", _QRCode);
        // The PlayerPrefs writes inside these continuations go through Loom.QueueOnMainThread,
        // since Unity allows PlayerPrefs only on the main thread.
        query.FindAsync().ContinueWith(t =>
        {
            if (!t.IsFaulted)
            {
                var result = t.Result;
                int count = result.Count();
                if (count == 0)
                {
                    Debug.Log("二维码无效");
                    Messages.ShowMessage("二维码无效");
                    LoadingPanel.Close();
                    return;
                }
                else
                {
                    objectID = result.FirstOrDefault().ObjectId;
                    Debug.Log("二维码有效");
                    var userCode = result.FirstOrDefault().Get<string>("authorization_Code");
                    versionName = result.FirstOrDefault().Get<string>("authorization_VersionName");
                    if (result.FirstOrDefault()["user_DeviceIdArray"] != null)
                    {
                        // The array comes back as List<object>. Its entries are merged into
                        // QRCodes without duplicates, so repeated lookups don't add the same ids
                        // again.
                        List<object> obj = (List<object>)result.FirstOrDefault()["user_DeviceIdArray"];
                        for (int i = 0; i < obj.Count; i++)
                        {
                            if (!QRCodes.Contains(obj[i]))
                            {
                                QRCodes.Add(obj[i]);
                            }
                            Debug.Log("!!!" + (string)obj[i]);
                        }
                        Debug.Log("count" + obj.Count);
                        // A device that is already listed gets its local license key again, with
                        // no write to the server.
                        if (obj.Contains(HomeManager.deviceId))
                        {
                            Debug.Log("已授权");
                            Messages.ShowMessage(GetAuthName(versionName) + "已授权");
                            Loom.QueueOnMainThread(() =>
                            {
                                PlayerPrefs.SetString("License-" + versionName, "true");
                            });
                            LoadingPanel.Close();
                        }
                        else if (obj.Count >= 3)
                        {
                            Debug.Log("超出授权数量范围");
                            Messages.ShowMessage("超出授权数量范围");
                            LoadingPanel.Close();
                        }
                        else
                        {
                            // This counts the slots left after this device is added. With one
                            // device listed, availableCount is 2 - 1 = 1, so one more can join
                            // before the cap of three.
                            availableCount = 2 - obj.Count;
                            Debug.Log("授权成功");
                            PostUserId(HomeManager.deviceId);
                        }
                    }
                    else
                    {
                        // With no array yet, this device becomes the first of three, leaving 2.
                        availableCount = 2;
                        Debug.Log("授权成功");
                        PostUserId(HomeManager.deviceId);
                    }

                    Debug.Log("verify QRCode finish");
                }
            }
        });
    }

    public void VerifyPhoneNO(string _phoneNO)
    {
        user.phoneNumber = _phoneNO;
        user.age = 10;
        AVQuery<AVObject> query = new AVQuery<AVObject>("Authorization");
        // objectID comes from VerifyQRCode; this lookup is in the Authorization class.
        query.GetAsync(objectID).ContinueWith(t =>
        {
            if (!t.IsFaulted)
            {
                var result = t.Result;
                if (result["user_PhoneNumberArray"] != null)
                {
                    Debug.Log("phoneNo");
                    List<object> objs = (List<object>)result["user_PhoneNumberArray"];
                    for (int i = 0; i < objs.Count; i++)
                    {
                        if (!phoneNumbers.Contains(objs[i]))
                        {
                            phoneNumbers.Add(objs[i]);
                        }
                    }
                    // Ten phone numbers is the cap. Reaching it also clears
                    // HomeManager.activation_QRCode.
                    if (objs.Count >= 10)
                    {
                        Debug.Log("超出授权数量范围");
                        Messages.ShowMessage("注册失败");
                        HomeManager.activation_QRCode = false;
                        LoadingPanel.Close();
                    }
                    else
                    {
                        // A number that is already listed only shows a message, and nothing is
                        // written.
                        if (objs.Contains(_phoneNO))
                        {
                            Messages.ShowMessage("该手机号已注册");
                        }
                        else
                        {
                            PostPhoneNo(_phoneNO);
                        }
                    }
                }
                else
                {
                    PostPhoneNo(_phoneNO);
                }
            }
            else
            {
                Messages.ShowMessage("注册失败");
            }
        });
    }

    void PostUserId(string _userId)
    {
        // This device is added to the merged list before the fetch, so the saved array is the
        // server's ids plus this one.
        QRCodes.Add(_userId);
        AVQuery<AVObject> query = new AVQuery<AVObject>("Authorization_WiKi");
        query.GetAsync(objectID).ContinueWith(f =>
        {
            var avObj = f.Result;
            // The whole list replaces the server array. The message, panel close and license key
            // follow at once, without waiting for SaveAsync.
            avObj["user_DeviceIdArray"] = QRCodes;
            avObj.SaveAsync();
            Messages.ShowMessage(GetAuthName(versionName) + "已授权,还可授权" + availableCount + "台设备");
            LoadingPanel.Close();
            Loom.QueueOnMainThread(() =>
            {
                PlayerPrefs.SetString("License-" + versionName, "true");
            });
        });
        Debug.Log("Post PostQRCode finish");
    }

    void PostPhoneNo(string _phoneNO)
    {
        // Same pattern as PostUserId: add the number locally, then replace user_PhoneNumberArray
        // with the full list.
        phoneNumbers.Add(_phoneNO);
        AVQuery<AVObject> query = new AVQuery<AVObject>("Authorization");
        query.GetAsync(objectID).ContinueWith(f =>
        {
            var avObj = f.Result;
            avObj["user_PhoneNumberArray"] = phoneNumbers;
            avObj.SaveAsync();
            Messages.ShowMessage("注册成功");
            LoadingPanel.Close();
        });

        // This is queued right away, not after the fetch, and stores the phone number under
        // userRegistered.
        Loom.QueueOnMainThread(() =>
        {
            PlayerPrefs.SetString("userRegistered", user.phoneNumber);
        });

        // Also saves a separate RegisteredUser record with the phone, device id, device info, age
        // and authorisation code from user.
        PostPhoneNo();
        Debug.Log("Post PostPhoneNo finish");
    }

    void PostPhoneNo()
    {
        AVObject RegisteredUser = new AVObject("RegisteredUser");

        RegisteredUser["user_PhoneNumber"] = user.phoneNumber;
        RegisteredUser["user_DeviceId"] = user.deviceId;
        RegisteredUser["user_DeviceInfo"] = user.deviceInfo;
        RegisteredUser["user_Age"] = user.age;
        RegisteredUser["authorization_Code"] = user.authorization_Code;
        RegisteredUser.SaveAsync();
        Messages.ShowMessage("注册成功");
        LoadingPanel.Close();
        Debug.Log("Post PostPhoneNo finish");
    }
    string GetAuthName(string versionName)
    {
        // Compares the version name with AuthVersion enum names to pick a display title. An
        // unknown name gives an empty prefix in the messages.
        if (versionName == AuthVersion.Dinosaurs.ToString())
        {
            return "「AR互动恐龙」";
        }
        else if (versionName == AuthVersion.MenShen.ToString())
        {
            return "「AR互动门神」";
        }
        else if (versionName == AuthVersion.Spaces.ToString())
        {
            return "「AR互动太阳系」";
        }
        else
        {
            return string.Empty;
        }
    }
}
