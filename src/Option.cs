/*
 * One answer choice: when its toggle turns on, answerNum becomes the owning QuestionInfo's chosen
 * answer; turning it off changes nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class Option : MonoBehaviour {

	public int answerNum;
	public Text describe;
	public Toggle toggle;
	public QuestionInfo info;


	// Use this for initialization
	void Start () {
		toggle.onValueChanged.AddListener (ToggleEvent);
	}

	public void ToggleEvent(bool isOn){
		if (isOn) {
			info.answer = answerNum;
		}
	}



}
