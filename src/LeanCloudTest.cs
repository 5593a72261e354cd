/*
 * Test panel for LeanCloud drawn with OnGUI. One button saves a sample GameScore record that
 * anyone may read but not write, and shows the save result in the label. The other button queries
 * the Authorization class and logs what comes back.
 */
using System.Collections.Generic;
using LeanCloud;
using System;
using UnityEngine;
using System.Linq;

public class LeanCloudtest : MonoBehaviour
{
    private string msg = string.Empty;
    void Start()
    {
        Debug.Log("start");
    }
    void OnGUI()
    {
        GUI.Label(new Rect(270, 50, 200, 80), msg);

        if (GUI.Button(new Rect(50, 50, 200, 80), "添加GameScore"))
        {
            AVObject gameScore = new AVObject("GameScore");
            gameScore["score"] = 1337;
            gameScore["playerName"] = "player.one";

            gameScore["playerAge"]=26;
            gameScore["playerTag"] = "pig";

            AVACL aclGameScore = new AVACL();

            aclGameScore.PublicReadAccess = true;
            aclGameScore.PublicWriteAccess = false;
            gameScore.ACL = aclGameScore;
            // The continuation only sets msg. OnGUI draws the new text on its next pass.
            gameScore.SaveAsync().ContinueWith(t =>
            {
                if (!t.IsFaulted)
                {
                    msg = "保存成功";
                }
                else
                {
                    msg = "保存失败";
                }
            });
        }



        if (GUI.Button(new Rect(200, 200, 200, 80), "得到GameScore"))
        {
            string id = string.Empty;
            string str = string.Empty  ;
            AVQuery<AVObject> query = new AVQuery<AVObject>("Authorization").WhereEqualTo("authorization", str);
            query.FindAsync().ContinueWith(t =>
            {
                if (!t.IsFaulted)
                {
                    var result = t.Result;
                    // The count decides the path. Zero logs the invalid-code message and then the
                    // no-count line from the else branch. A positive count reads the first
                    // record's id and url and logs the userArrayList of each record.
                    int count = result.Count();
                    if (count == 0)
                    {
                        Debug.Log("二维码无效");
                    }
                    if (count > 0)
                    {
                        id = result.FirstOrDefault().ObjectId;
                        string url = (string)result.FirstOrDefault()["url"];
                        List<AVObject> obj = result.ToList();
                        foreach (AVObject item in obj)
                        {
                            // Get<string> reads userArrayList as a string for each record.
                            string arr = item.Get<string>("userArrayList");
                            Debug.Log(arr);
                        }
                    }
                    else
                    {
                        Debug.Log("no count");
                    }
                }
                else
                {
                    // A faulted task, such as one from a failed request, is only logged.
                    Debug.Log("fault");
                }
            });
        }
    }
}
