/*
 * Handles the steps after a capture. Resume, attached to ARManager's close button while enabled,
 * clears Area_Dino's capture state and restores the planes, card and skin material. It also hides
 * the extra card and effect. BiaoShen runs a timed sequence: flash and button hide at once, card
 * hidden after 0.1 seconds, baolongka shown after a further 0.4 seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DrawARManager_Dino : MonoBehaviour {

	public GameObject planeA;
	public GameObject planeB;
	public Area_Dino area;
	public GetScreenTexture_Dino getScreenTexrure;
	public GameObject caihuika;
    public GameObject qqBL;
    public GameObject baolongka;
    public GameObject button_BianShen;
    public GameObject Effect_Flash;
    void OnEnable(){
		ARManager.instance.button_Close.GetComponent<Button> ().onClick.AddListener (Resume);
	}

	void OnDisable(){
        // Skips removal when the button object has already been destroyed.
        if (ARManager.instance.button_Close){
            ARManager.instance.button_Close.GetComponent<Button>().onClick.RemoveListener (Resume);
        }
	}


	public void Resume()
	{
		// Resets Area_Dino so it can time a new inside period and capture again.
		area.HasRe = false;
		area.nowTime = 0;
		planeA.SetActive(true);
		planeB.SetActive(true);
		caihuika.SetActive (true);
        qqBL.SetActive(false);
        baolongka.SetActive(false);
        button_BianShen.SetActive(false);
        Effect_Flash.SetActive(false);
				getScreenTexrure.SetMaterialTran ();
	}

    public void BiaoShen ()
    {
        StartCoroutine(IEBianShen());
    }

    IEnumerator IEBianShen ()
    {
        Effect_Flash.SetActive (true);
        button_BianShen.SetActive(false);
        yield return new WaitForSeconds (0.1f);
        caihuika.SetActive (false);
        // baolongka appears 0.5 seconds after the flash in total.
        yield return new WaitForSeconds(0.4f);
        baolongka.SetActive(true);
    }


}
