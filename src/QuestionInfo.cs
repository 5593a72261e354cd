/*
 * Holds one quiz question: Option toggles write the chosen index into answer, and Check compares
 * it with rightAnswer and shows the right or wrong marker.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class QuestionInfo : MonoBehaviour {

	public Text title;
	public int rightAnswer;
	public int answer;

	public Image rightSp;
	public Image wrongSp;

	public bool isRight;

	public List<Option> options = new List<Option> ();

	void OnEnable(){
		rightSp.enabled = false;
		wrongSp.enabled = false;
		isRight = false;
		// -1 matches no option index, since QuestionManager assigns indices from 0, so Check fails
		// until a toggle is chosen.
		answer = -1;
		for(int i=0;i<options.Count;i++){
			options [i].toggle.isOn = false;
		}
	}

	public bool Check(){
		if(rightAnswer==answer){
			rightSp.enabled = true;
			wrongSp.enabled = false;
			return true;
		}else{
			rightSp.enabled = false;
			wrongSp.enabled = true;
			return false;
		}
	}
}
