/*
 * Creates four records in the LeanCloud class Authorization, each with a code made of the prefix
 * 01_ plus a new GUID and the version name Demo. The coroutine adds one record every 0.01 seconds
 * until i reaches 4.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LeanCloud;
using UnityEngine;

public class AddGUIDToLeanCloud : MonoBehaviour
{
    private string path;
    public List<string> strs = new List<string>();

    int i;
    void Start()
    {
        StartCoroutine(UpLoad());
        path = Application.streamingAssetsPath + "/01.txt";
    }

    void Write(string  str)
    {
    }

    IEnumerator UpLoad()
    {
        while (i < 4)
        {
            yield return new WaitForSeconds(0.01f);
            AVObject gameScore = new AVObject("Authorization");
            string str = "01_" + Guid.NewGuid();
            gameScore["authorization_Code"] = str;
            Debug.Log(str);
            gameScore["authorization_VersionName"] = "Demo";
            // SaveAsync is not awaited, so the loop goes on before the server answers.
            gameScore.SaveAsync();
            i++;
        }
    }
}
