/*
 * Fills a static map from the keyword JSON resource one second after Start, and Query swaps a
 * known key for its mapped text. Until that load finishes, Query returns every key unchanged.
 */
using System.Collections.Generic;
using UnityEngine;

using LitJson;
using System.Collections;
using UnityEngine.UI;

public class ConvertKeyWords : MonoBehaviour
{

    private void Start()
    {
        StartCoroutine(LoadAllKey());
    }

    IEnumerator LoadAllKey()
    {
        yield return new WaitForSeconds(1);
        TextAsset text = Resources.Load<TextAsset>("keyword");
        GetValue(text.text);
    }

    /// <summary>
    /// The map is static, so all instances share it and it outlives the scene.
    /// </summary>
    static public Dictionary<string, string> errorKeyWords = new Dictionary<string, string>();
    void GetValue(string json)
    {
        JsonData data = JsonMapper.ToObject(json);

        Debug.Log(data.Count);
        for (int i = 0; i < data.Count; i++)
        {
            // Expects an array of objects with string key and value fields; the first entry for a
            // key wins and later duplicates are skipped.
            string key = (string)data[i]["key"];
            string value = (string)data[i]["value"];

            if (!errorKeyWords.ContainsKey(key))
            {
                errorKeyWords.Add(key, value);
            }
        }
    }
    /// <summary>
    /// 返回恢复后的字符串
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static string Query(string key)
    {
        //替换纠错词汇
        if (errorKeyWords.ContainsKey(key))
        {
            return errorKeyWords[key];
        }
        else
        {
            return key;
        }
    }
}
