/*
 * Builds a list of buttons from the Datas JSON resource, one per title, and shows the matching
 * content when a DataButton reports a title through the static instance. Enabling returns to the
 * list panel; ChooseItem switches to the question panel and shows the back button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

/// <summary>
/// Hands the label's text to the current DataManager, so the label must hold a title exactly as it
/// appears in the JSON.
/// </summary>
public class DataButton : MonoBehaviour {



	public void Choose(Text title)
	{
		DataManager.instance.ChooseItem(title.text);
	}
}

public class DataManager : MonoBehaviour {
	public static DataManager instance;

	public GameObject startPanel;
	public GameObject questionPanel;
	public GameObject buttonBack;
	public Transform parentButtons;
	public Text title;
	public Text content;
	private int count;

	/// <summary>
	/// Each screen keeps its own dictionary, filled in Start. Add throws on a repeated title.
	/// </summary>
	private Dictionary<string, string> dataDic = new Dictionary<string, string>();
	private void Awake()
	{
		// The most recently woken DataManager replaces instance, and DataButton uses whichever
		// that is.
		instance = this;
	}
	private void OnEnable()
	{
		startPanel.SetActive(true);
		questionPanel.SetActive(false);
	}
	private void Start()
	{
		TextAsset resData = Resources.Load("Datas") as TextAsset;

		JsonData json = JsonMapper.ToObject(resData.text);
		
		count = json.Count;

		// The list height is 110 per entry, e.g. 5 entries give 550.
		parentButtons.GetComponent<RectTransform>().sizeDelta = new Vector2(320f, (110 * count));

		for (int i = 0; i < json.Count; i++)
		{
			string key = (string)json[i]["title"];
			string value = (string)json[i]["content"];

			dataDic.Add(key, value);

			//UGUI新建预置体
			GameObject tmp = Instantiate(Resources.Load("Prefabs/Button_Data")) as GameObject;
			tmp.GetComponent<RectTransform>().SetParent(parentButtons);
			tmp.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

			tmp.transform.GetChild(0).GetComponent<Text>().text = key;
			

		}

		parentButtons.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,0);
	


	}

	public void ChooseItem(string _title)
	{
		title.text = string.Format("• {0} •",_title);
		// An unknown title still changes the heading and the panels but leaves the previous
		// content showing.
		if (dataDic.ContainsKey(_title))
		{
			content.text = "　　" + dataDic[_title];
			content.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);

		}
		startPanel.SetActive(false);
		questionPanel.SetActive(true);
		buttonBack.SetActive(true);
	}
}
