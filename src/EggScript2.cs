/*
 * Each enable hooks Resume once onto ARManager's close button and shows a message. Update shows
 * the click tip while the Animator is idle until the EggClick2 key for this object is saved.
 * Resume brings the egg back, saves that key and unhooks itself.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EggScript2 : MonoBehaviour
{
	//点击之后出现的模型
	public GameObject egg;
	public Animator ant;
	public GameObject clickTips;

	private bool addResume = false;

	private void OnEnable()
	{
		//重置
		if (!addResume)
			ARManager.instance.button_Close.GetComponent<Button>().onClick.AddListener(Resume);		//重置
		// Resume clears addResume, so the next enable adds the listener again.
		addResume = true;

		Messages.ShowMessage("戳我有惊喜哦！");
	}

	private void Update()
	{
		AnimatorStateInfo info = ant.GetCurrentAnimatorStateInfo(0);
		if (info.IsName("idle") || info.IsName("idle01"))
		{
			//记录首次点击过小龙 就不提示点击了
			if (!PlayerPrefs.HasKey("EggClick2"+gameObject.name))
				clickTips.SetActive(true);
		}
		else
		{
			clickTips.SetActive(false);
		}



	}



      public  void Resume()
    {
		addResume = false;
		egg.SetActive(true);
		PlayerPrefs.SetString("EggClick2"+gameObject.name, "true");
		ARManager.instance.button_Close.GetComponent<Button>().onClick.RemoveListener(Resume);		//重置
	}
}
