/*
 * On Start, it uses LitJson to load the JSON text resource "StarsInfo" into a list of name, title
 * and info records, then fills the two UI texts from the record whose name equals starTag.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using UnityEngine.UI;

public class StarsInfo
{
    public string name;
    public string info;
    public string title;
}

public class StarsList
{
    public List<StarsInfo> stars_list;
}
public class ReadInfo : MonoBehaviour
{
    public StarsList m_StarsList;
    public string starTag;
    public UnityEngine.UI.Text title;
    public UnityEngine.UI.Text content;

    void Start()
    {
        ReadStarsInfo();
        ShowInfo(m_StarsList);
    }

    void ReadStarsInfo()
    {

        TextAsset text = Resources.Load("StarsInfo") as TextAsset;//Load即为加载资源  

        m_StarsList = JsonMapper.ToObject<StarsList>(text.text);

    }
    void ShowInfo(StarsList starsList)
    {

        // Each match overwrites the texts, so with duplicate names the last match wins; with no
        // match the texts keep what they had.
        foreach (StarsInfo p in starsList.stars_list)
        {
            if (p.name == starTag)
            {
                title.text = p.title;
                content.text = p.info;
            }
        }
    }
}
