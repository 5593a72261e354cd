/*
 * Shows a part's title and description with a typewriter effect. SetText ignores the Title already
 * on screen; otherwise it clears both texts, stops running tweens and types the title over 1 s and
 * the content over 6 s. Only the first call after enabling waits 1.1 s before typing.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SetTitleContent : MonoBehaviour {

	public Text title;
	public Text content;

	private bool Choose;

	private Title nowTT = Title.no;

	void OnEnable(){
		
	}

	/// <summary>
	/// Resetting Choose means the next open uses the delayed typing again; forgetting the title
	/// lets the same part open the panel again.
	/// </summary>
	void OnDisable(){
		Choose = false;
		nowTT = Title.no;
		gameObject.SetActive (false);
		title.text = string.Empty;
		content.text = string.Empty;
		GetComponent<RectTransform>().sizeDelta = new Vector2 (0, 194);
	}

	public void SetText(string _title,string _content,Title tt){
		if (nowTT != tt) {
			gameObject.SetActive (true);
			title.text = string.Empty;
			content.text = string.Empty;
			// Killing the old tweens keeps a previous part's text from typing over the new one.
			title.DOKill ();
			content.DOKill ();
			if (Choose) {
				title.DOText (_title, 1f, true, ScrambleMode.None, null).SetAutoKill (true).SetEase (Ease.Linear);
				content.DOText (_content, 6f, true, ScrambleMode.None, null).SetAutoKill (true).SetEase (Ease.Linear);
			} else {
				title.DOText (_title, 1f, true, ScrambleMode.None, null).SetDelay (1.1f).SetAutoKill (true).SetEase (Ease.Linear);
				content.DOText (_content, 6f, true, ScrambleMode.None, null).SetDelay (1.1f).SetAutoKill (true).SetEase (Ease.Linear);
			}
			Choose = true;
			nowTT = tt;

		}

	}
}
