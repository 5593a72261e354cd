/*
 * Each time the panel is enabled, its anchored position goes back to zero so its content starts
 * from the origin.
 */
using UnityEngine;

public class ScrollPanelRest : MonoBehaviour {

	void OnEnable () {
	    GetComponent<RectTransform>().anchoredPosition = new Vector2(0,0);
	}
}
