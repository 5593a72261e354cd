/*
 * Turns an egg into a creature model. BiaoShen shows a flash and hides the change button, removes
 * the egg after 0.1 s and shows the model 0.4 s later. Each enable hooks Resume once onto
 * ARManager's close button; Resume puts the egg back, saves the click in PlayerPrefs and unhooks
 * itself. Update shows the change button in the idle and rest states, and the click tip in the
 * idle states until that key is saved.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//3B蛤蟆龙
public class EggScript : MonoBehaviour
{

	public GameObject Effect_Flash;
	public GameObject button_BianShen;
	//点击之后出现的模型
	public GameObject baolongka;
	public GameObject egg;
	public Animator ant;
    public GameObject clickTips;
    private bool addResume =false;

	private void OnEnable()
	{
        //重置
        if (!addResume)
		    ARManager.instance.button_Close.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(Resume);		//重置
		addResume = true;

		Messages.ShowMessage("戳我有惊喜哦！");
    }

	private void Update()
	{
		AnimatorStateInfo info = ant.GetCurrentAnimatorStateInfo(0);
		if (info.IsName("idle") || info.IsName("rest02-01") || info.IsName("rest02-02"))
		{
			button_BianShen.SetActive(true);
		}
		else
		{
			button_BianShen.SetActive(false);

		}

		if (info.IsName("idle") || info.IsName("idle01") )
		{
            //记录首次点击过小龙 就不提示点击了
            if (!PlayerPrefs.HasKey("EggClick"+gameObject.name))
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
        Effect_Flash.SetActive(false);
        button_BianShen.SetActive(true);
        baolongka.SetActive(false);
        egg.SetActive(true);
        // Saving the key here, on close, is what keeps the tip from appearing on later visits.
        PlayerPrefs.SetString("EggClick"+gameObject.name, "true");
		ARManager.instance.button_Close.GetComponent<UnityEngine.UI.Button>().onClick.RemoveListener(Resume);		//重置
	}

	public	void BiaoShen()
	{
		StartCoroutine(IEBianShen());
	}

	IEnumerator IEBianShen()
	{
        Effect_Flash.SetActive(true);
        button_BianShen.SetActive(false);
		yield return new WaitForSeconds(.1f);
		egg.SetActive(false);
		yield return new WaitForSeconds(.4f);
		baolongka.SetActive(true);
	}



}
