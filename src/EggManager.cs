/*
 * Animates an egg on mouse clicks. While clickTime, raised only through AddCount_Click, is at most
 * 3, each press fires the break trigger with that count. A press made during the idle state cycles
 * the state parameter through 1 to count, and release sets it back to 0.
 */
using UnityEngine;

public class EggManager : MonoBehaviour {
	public Animator ant;
	private int count;
	private int now;
	public  int clickTime = 1;

	void OnEnable()
	{
		clickTime = 0;
		now = 0;
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().clip = null;
	}

	void Start () {
		count = ant.GetInteger("count");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void AddCount_Click()
	{
		clickTime ++;
	}

	void OnMouseDown(){
		if(clickTime <= 3){
			ant.SetTrigger("breakClick");
			ant.SetInteger("breakTime",clickTime);
		}
		if(ant.GetCurrentAnimatorStateInfo(0).IsName("idle"))//only change the anim once
		{
			// Example with count 3: presses set 1, 2, 3, then wrap to 1.
			if(now < count){
				now++;
			}else{
				now = 1;
			}
			ant.SetInteger("state",now);
		}
	}
	void OnMouseUp(){
		ant.SetInteger("state",0);
	}

}
