/*
 * Responds to part clicks forwarded by PointTextContent. For the given Title it picks a fixed
 * Chinese title and description and flips that part's flag. It then shows or hides the effect
 * through the clicked object's ActiveGameObject, and for gun and wing also sets its Animator
 * "enter" bool and calls FT2000Audio, before handing the text to SetTitleContent. The four flags
 * are the only state kept between calls, so clicks on one part alternate between on and off.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FT2000Manager : MonoBehaviour {

	public GameObject an01;
	public GameObject an02;
	public GameObject scanning;
	public GameObject foo;
	private string title,content;
	public SetTitleContent tc;
	bool isClick_radar;
	bool isClick_engine;
	bool isClick_gun;
	bool isClick_wing;

	/// <summary>
	/// Hides every effect and clears the toggles so the model starts clean the next time it is
	/// enabled.
	/// </summary>
	void OnDisable(){
		isClick_radar = isClick_engine = isClick_gun = isClick_wing = false;
		an01.SetActive (false);
		an02.SetActive (false);
		scanning.SetActive (false);
		foo.SetActive (false);
	}

	/// <summary>
	/// go must be the clicked part. A Title with no branch, such as Title.no, keeps the previous
	/// title and content, and SetText still runs.
	/// </summary>
	public void GetValue(Title tt,GameObject go){
		if (tt == Title.radar) {
			title = "全息雷达扫描仪";
			content = "一种虚拟现实的雷达摄像机和扫描仪，可将从物体发射的衍射光重现，且位置和大小与之前相同，可从不同位置观察物品，并从不同角度拍下3D照片，全智能、全自动地收集各种环境信息。";
			if (!isClick_radar) {
				go.GetComponent<ActiveGameObject> ().DoActive (true);
				isClick_radar = !isClick_radar;
			} else {
				go.GetComponent<ActiveGameObject> ().DoActive (false);
				isClick_radar = !isClick_radar;
			}
		} else if (tt == Title.engine) {
			title = "量子喷气发动机";
			content = "通过加速和排出高速流体做功，并使燃料燃烧时产生的气体高速喷射而产生动力，同时又利用量子加力燃烧室，将尾气中的热量转化为激光，从而为时光机提供更高效的动力。";
			if (!isClick_engine) {
				go.GetComponent<ActiveGameObject> ().DoActive (true);
				isClick_engine = !isClick_engine;
			} else {
				go.GetComponent<ActiveGameObject> ().DoActive (false);
				isClick_engine = !isClick_engine;
			}
		} else if (tt == Title.gun) {
			title = "量子加能激光炮";
			content = "用高能激光对远距离目标进行精确射击或用于防御导弹等的高能激光武器（THEL），具有快速、灵活、精确和抗电磁干扰等优异性能，在光电对抗、防空和战略防御中可发挥独特作用。";
			if (!isClick_gun) {
				go.GetComponent<ActiveGameObject> ().DoActive (true);
				go.GetComponent<ActiveGameObject> ().obj.GetComponent<Animator> ().SetBool ("enter", true);
				go.GetComponent<FT2000Audio> ().PlayStart (true);
				isClick_gun = !isClick_gun;
			} else {
				go.GetComponent<ActiveGameObject> ().obj.GetComponent<Animator> ().SetBool ("enter", false);
				go.GetComponent<FT2000Audio> ().PlayStart (false);
				isClick_gun = !isClick_gun;
			}

		} else if (tt == Title.wing) {
			title = "自动伸缩水平翼";
			content = "安装在机身后部，主要用于保持时光机飞行中的稳定性和飞行姿态，该水平尾翼可根据气流的变化和大小自动伸缩，以调整气体迎面的大小来保持机身的稳定性和舒适性。";
			if (!isClick_wing) {
				go.GetComponent<ActiveGameObject> ().DoActive (true);
				go.GetComponent<ActiveGameObject> ().obj.GetComponent<Animator> ().SetBool ("enter", true);
				go.GetComponent<FT2000Audio> ().PlayStart (true);
				isClick_wing = !isClick_wing;
			} else {
				go.GetComponent<ActiveGameObject> ().obj.GetComponent<Animator> ().SetBool ("enter", false);
				go.GetComponent<FT2000Audio> ().PlayStart (false);
				isClick_wing = !isClick_wing;
			}
		}
		// SetTitleContent ignores the Title it already shows, so a second click on the same part
		// only toggles the effect.
		SetText (tt);
	}

	private void SetText(Title _tt){
		tc.SetText (title, content,_tt);
	}
}
