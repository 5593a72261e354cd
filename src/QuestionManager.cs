/*
 * Runs a level-based quiz. Start parses the "Questions" JSON resource into questions, and
 * InstantQuestion fills the children of questionParent with one level's questions. The submit
 * button switches between grading and restarting by swapping its single click listener, and the
 * score from the panels' Check results is shown as one of three sprites.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using UnityEngine.UI;

public class QuestionManager : MonoBehaviour {

	public GameObject startPanel;
	public GameObject questionPanel;
	public Transform questionParent;
    public Image image_Level;
    public Image scorePanel;
    public Button button_Submit;

	/// <summary>
	/// count is how many questions the current level shows and bounds Button_Sumbit's loop; score
	/// is reset by InstantQuestion and Button_ReStart.
	/// </summary>
	public int level,count,score;

    public Sprite[] levelSprite = new Sprite[3];
    public Sprite[] scoreSprite = new Sprite[3];

	private string json_Questions;
	public List<Questions> questions = new List<Questions>();

	void OnEnable(){
		startPanel.SetActive (true);
		questionPanel.SetActive (false);
        scorePanel.gameObject.SetActive(false);
	}

	void Start () {
		TextAsset asset = Resources.Load ("Questions") as TextAsset;
		json_Questions = asset.text;
		ParseJson_Questions (json_Questions);
        button_Submit.onClick.AddListener(Button_Sumbit);
	}

	/// <summary>
	/// Expects an object with a "questions" array; each entry needs int level, num and answer, a
	/// title string and an options array of optionsNo/optionDescribe pairs.
	/// </summary>
	private void ParseJson_Questions(string json){
		JsonData jd = JsonMapper.ToObject (json);
		JsonData jda = jd ["questions"];
		int jdCount = jda.Count;
		for (int i = 0; i < jdCount; i++) {
			Questions ques = new Questions ();
			ques.level = (int)jda [i] ["level"];
			ques.num = (int)jda [i] ["num"];
			ques.title = (string)jda [i] ["title"];
			JsonData jdOption = jda [i] ["options"];
			for (int j = 0; j < jdOption.Count; j++) {
				// Insert places each option at its optionsNo, so a number may not exceed the
				// options already added: 0, 1, 2 in order keeps that order, while starting at 1
				// makes List.Insert throw.
				ques.options.Insert((int)jdOption [j] ["optionsNo"],(string)jdOption [j] ["optionDescribe"]);
			}
			ques.answer = (int)jda [i] ["answer"];
			questions.Add (ques);
		}
	}

	/// <summary>
	/// Reuses existing child panels and only creates new ones when a level has more questions than
	/// there are children; panels left over from a longer level are hidden.
	/// </summary>
	public void InstantQuestion(int _level){
        scorePanel.gameObject.SetActive(false);
        image_Level.sprite = levelSprite[_level];
		count = 0;score = 0;
		for (int i = 0; i < questions.Count; i++) {
			if (questions [i].level == _level) {
				count++;
				GameObject panel;
				// Example: with 2 child panels, the third matching question makes count 3, so a
				// prefab copy is added; otherwise child count - 1 is reused.
				if (questionParent.childCount < count) {
					panel = Instantiate (Resources.Load ("Prefabs/Question")) as GameObject;
					panel.GetComponent<RectTransform> ().SetParent (questionParent);
					panel.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
				} else {
					panel = questionParent.GetChild (count - 1).gameObject;
					panel.SetActive (true);
				}

				QuestionInfo qinfo = panel.GetComponent<QuestionInfo> ();
				qinfo.title.text = questions [i].title;
				qinfo.rightAnswer = questions [i].answer;
				// The prefab needs at least as many Option entries as the question has options;
				// answerNum is the option's index, the same scale as the JSON answer.
				for (int j = 0; j < questions[i].options.Count; j++) {
					qinfo.options [j].answerNum = j;
					qinfo.options [j].describe.text = questions [i].options [j];
				}
			}
		}
		for (int i = count; i < questionParent.childCount; i++) {
			questionParent.GetChild (i).gameObject.SetActive (false);
		}
	}

	public void Button_Back(){
		startPanel.SetActive (true);
		questionPanel.SetActive (false);
        // Removing both listeners before adding Button_Sumbit leaves exactly one listener,
        // whichever mode the button was in.
        button_Submit.transform.GetChild(0).GetComponent<Text>().text = "提 交";
        button_Submit.onClick.RemoveListener(Button_ReStart);
        button_Submit.onClick.RemoveListener(Button_Sumbit);
        button_Submit.onClick.AddListener(Button_Sumbit);
	}

    /// <summary>
    /// Checks the current level's panels, the first count children.
    /// </summary>
    public void Button_Sumbit()
    {
        for (int i = 0; i < count; i++)
        {
            if (questionParent.GetChild(i).GetComponent<QuestionInfo>().Check())
            {
                score++;
            }
        }
        button_Submit.transform.GetChild(0).GetComponent<Text>().text = "再来一遍";
        button_Submit.onClick.RemoveListener(Button_Sumbit);
        button_Submit.onClick.AddListener(Button_ReStart);
		SetScoreSprite (score);
    }

	public void Button_ReStart(){
		score = 0;
        button_Submit.transform.GetChild(0).GetComponent<Text>().text = "提 交";
        // Switching the panel off and on re-runs QuestionInfo.OnEnable on the active panels,
        // clearing their toggles, answers and markers.
        questionPanel.SetActive(false);
        questionPanel.SetActive(true);
        button_Submit.onClick.RemoveListener(Button_ReStart);
        button_Submit.onClick.AddListener(Button_Sumbit);
		scorePanel.gameObject.SetActive (false);
	}

	private void SetScoreSprite(int _score){
		scorePanel.gameObject.SetActive (true);
		// 0 correct uses scoreSprite[0], 1 or 2 use [1], 3 or more use [2].
		if (_score == 0) {
			scorePanel.sprite = scoreSprite [0];
		} else if (_score == 1 || _score == 2) {
			scorePanel.sprite = scoreSprite [1];
		} else {
			scorePanel.sprite = scoreSprite [2];
		}
		scorePanel.SetNativeSize ();
	}

	void Update () {
		
	}
}

/// <summary>
/// One parsed question; options is indexed by option number, and answer is compared with the chosen
/// Option's answerNum.
/// </summary>
public class Questions{
	public int level;
	public int num;
	public string title;
	public int answer;
	public List<string> options = new List<string> ();
}
