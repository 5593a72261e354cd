/*
 * Checks every frame whether the four corner transforms of a tracked plane all project inside a
 * fixed screen-centred rectangle. Staying inside turns the plane green and builds up time. Once
 * more than 1.3 seconds have passed, it hides the tracking panel, shows the close, camera and
 * follow-up buttons, and asks the GetScreenTexture_Dino on this object to capture the screen. Any
 * frame with a corner outside turns the plane red and clears both the timer and the capture flag,
 * allowing a new capture.
 */
using UnityEngine;
using LeanCloud;
using LeanCloud.Storage;
using UnityEngine.UI;

public class Area_Dino : MonoBehaviour {

	public GameObject image_SuccessPlane;
    public GameObject image_FailPlane;
    public GameObject qqLong;
	public Material Green_Mate;
	public Material Red_Mate;
	public Material Tran_Mate;   

    /// <summary>
    /// Accumulated inside time; reset on each outside frame and by DrawARManager_Dino.Resume.
    /// </summary>
    [HideInInspector]
    public float nowTime;
    /// <summary>
    /// True after a capture; blocks further inside handling until the plane leaves or Resume clears
    /// it.
    /// </summary>
    [HideInInspector]
    public bool HasRe;

	public CanvasScaler CanS;

	public Transform TL_T;
	public Transform BL_T;
	public Transform TR_T;
	public Transform BR_T;

	float X_Sc;
	float Y_Sc;

	Vector2 TopLeft_UI;
	Vector2 BottomLeft_UI;
	Vector2 TopRight_UI;
	Vector2 BottomRight_UI;

	Vector3 TopLeft_Pl_W;
	Vector3 BottomLeft_Pl_W;
	Vector3 TopRight_Pl_W;
	Vector3 BottomRight_Pl_W;

	Vector2 TopLeft_Pl_Sc;
	Vector2 BottomLeft_Pl_Sc;
	Vector2 TopRight_Pl_Sc;
	Vector2 BottomRight_Pl_Sc;

	public GameObject button_EnterBaoLong;

	void Start () {
		button_EnterBaoLong.SetActive (false);
		// Screen-to-reference ratios that scale the rectangle with the actual resolution.
		X_Sc = Screen.width * 1.0f / CanS.referenceResolution.x;
		Y_Sc = Screen.height * 1.0f / CanS.referenceResolution.y;

		NGUIDebug.Log(Screen.width+":"+Screen.height);
		NGUIDebug.Log("x"+CanS.referenceResolution.x);
		NGUIDebug.Log("y"+CanS.referenceResolution.y);
		// Rectangle centre is half the screen size and its half-extents are 425 by 275 reference
		// units. Example: a 1280x720 screen with a 1920x1080 reference gives a scale of 2/3, so
		// TopLeft is about (498.3, 451.7).
		TopLeft_UI = new Vector2 ((Screen.width - (850) * X_Sc), (Screen.height + 550 * Y_Sc)) * 0.5f;
		BottomLeft_UI = new Vector2 ((Screen.width - (850) * X_Sc), (Screen.height - 550 * Y_Sc)) * 0.5f;
		TopRight_UI = new Vector2 ((Screen.width + 850 * X_Sc), (Screen.height + 550 * Y_Sc)) * 0.5f;
		BottomRight_UI = new Vector2 ((Screen.width + 850 * X_Sc), (Screen.height - 550 * Y_Sc)) * 0.5f;
		NGUIDebug.Log(TopLeft_UI + "," + BottomLeft_UI + "," + TopRight_UI + "," + BottomRight_UI);
        qqLong.SetActive(false);
    }

	void Update () {
		TopLeft_Pl_W = TL_T.position;
		BottomLeft_Pl_W = BL_T.position;
		TopRight_Pl_W = TR_T.position;
		BottomRight_Pl_W = BR_T.position;

		TopLeft_Pl_Sc = Camera.main.WorldToScreenPoint (TopLeft_Pl_W);
		BottomLeft_Pl_Sc = Camera.main.WorldToScreenPoint (BottomLeft_Pl_W);

		TopRight_Pl_Sc = Camera.main.WorldToScreenPoint (TopRight_Pl_W);
		BottomRight_Pl_Sc = Camera.main.WorldToScreenPoint (BottomRight_Pl_W);

		// Screen space has its origin at the bottom left, so inside means left corners right of
		// the left edge, right corners left of the right edge, top corners below the top, bottom
		// corners above the bottom.
		if (TopLeft_Pl_Sc.x > TopLeft_UI.x && TopLeft_Pl_Sc.y < TopLeft_UI.y &&
			BottomLeft_Pl_Sc.x > BottomLeft_UI.x && BottomLeft_Pl_Sc.y > BottomLeft_UI.y &&
			TopRight_Pl_Sc.x < TopRight_UI.x && TopRight_Pl_Sc.y < TopLeft_UI.y &&
			BottomRight_Pl_Sc.x < BottomRight_UI.x && BottomRight_Pl_Sc.y > BottomRight_UI.y) {
			
			if (!HasRe) {
				gameObject.GetComponent<Renderer> ().material = Green_Mate;
				image_SuccessPlane.SetActive (true);
				image_FailPlane.SetActive (false);
				ScreenShot ();
			}

		} else {

			nowTime = 0;
			image_SuccessPlane.SetActive (false);
            image_FailPlane.SetActive (true);
            gameObject.GetComponent<Renderer> ().material = Red_Mate;
			HasRe = false;
		}
	}

	void ScreenShot ()
	{
		// Only inside frames reach here, so the sum measures how long the plane has stayed inside
		// without a break.
		nowTime += Time.deltaTime;
		if (nowTime > 1.3f) {
			
			ARManager.instance.button_Close.SetActive (true);
			ARManager.instance.button_Camera.SetActive (true);
			
			ARManager.instance.panel_TrackingArea.SetActive (false);

			
			image_SuccessPlane.SetActive (false);
			gameObject.GetComponent<Renderer> ().material = Tran_Mate;
			GetComponent<GetScreenTexture_Dino> ().ScreenShot_Button ();
            qqLong.SetActive(true);
            button_EnterBaoLong.SetActive (true);
			HasRe = true;
		}
	}
}
