/*
 * Checks for a newer release once per app run. The first Start fetches a JSON document with
 * "version" and "description" fields. It compares that version with Application.version part by
 * part. A panel titled with the new version is shown only when the remote version is higher.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class VersionController : MonoBehaviour
{
    private const string versionUrl = "http://download.example/version/version.txt";
    /// <summary>
    /// Static, so only the first VersionController to start in a run does the check.
    /// </summary>
    public static bool isShow = false;
    public GameObject panels;
    public Text title;
    public Text contents;
    private string nowVersiontxt = "1.0";

    // Use this for initialization
    private void Start()
    {
        if (isShow)
        {
        }
        else
        {
            nowVersiontxt = Application.version;
            StartCoroutine(LoadVersion());
            // The flag is set as soon as the download starts, so a failed download is not retried
            // in the same run.
            isShow = !isShow;
        }
    }

    private IEnumerator LoadVersion()
    {
        yield return new WaitForSeconds(0.1f);
        var www = new WWW(versionUrl);
        yield return www;

        Debug.Log(www.text);
        // On error the failure is only logged and the panel is left as it was.
        if (www.error == null)
        {
            var jsonData = JsonMapper.ToObject(www.text);
            var version = (string) jsonData["version"];
            var description = (string) jsonData["description"];
            Debug.Log(version + description);
            ShowVersionPanel(version, description);
        }
        else
        {
            Debug.Log(www.error);
        }
    }


    private void ShowVersionPanel(string titleStr, string contentStr)
    {
        var isUpdate = CompareVersion(nowVersiontxt, titleStr);
        if (!isUpdate)
        {
            panels.SetActive(false);
        }
        else
        {
            title.text = "检测到 V" + titleStr;
            contents.text = contentStr;
            panels.SetActive(true);
        }
    }

    public void GengXin()
    {
        Application.OpenURL("http://dl.example");
    }

    /// <summary>
    /// Compares the first three parts in order and returns true only when the new version is
    /// greater at the first part that differs. For example, 1.2.9 against 1.3.0 gives true at the
    /// second part, while 2.0 against 1.9 gives false at the first.
    /// </summary>
    private bool CompareVersion(string versionOld, string versionNew)
    {
        var versionOldArray = versionOld.Split('.');
        var versionNewArray = versionNew.Split('.');
        //第一个数比较
        if (VersionPart(versionOldArray, 0) < VersionPart(versionNewArray, 0))
        {
            return true;
        }

        if (VersionPart(versionOldArray, 0) == VersionPart(versionNewArray, 0))
        {
            //第二个数比较
            if (VersionPart(versionOldArray, 1) < VersionPart(versionNewArray, 1))
            {
                return true;
            }

            if (VersionPart(versionOldArray, 1) == VersionPart(versionNewArray, 1))
            {
                //第三个数比较
                if (VersionPart(versionOldArray, 2) < VersionPart(versionNewArray, 2))
                {
                    return true;
                }

                return false;
            }

            return false;
        }

        return false;
    }

    /// <summary>
    /// A missing or non-numeric part counts as 0, so "1.2" equals "1.2.0"; parts beyond the third
    /// are never read.
    /// </summary>
    private int VersionPart(string[] parts, int index)
    {
        int value;
        if (index < parts.Length && int.TryParse(parts[index], out value))
        {
            return value;
        }

        return 0;
    }
}
