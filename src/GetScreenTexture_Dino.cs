/*
 * Copies the finished frame into a texture and applies it to the Skin renderer. The skin material
 * also receives Area_Dino's four corner world positions as _Uvpoint1 to _Uvpoint4 and the camera's
 * view-projection matrix as _VP. The eye object is shown only after a capture is applied.
 * SetMaterialTran hides the eye again and restores the starting material.
 */
using UnityEngine;
using System.Collections;

public class GetScreenTexture_Dino : MonoBehaviour {

	public GameObject Skin;
	public Area_Dino area;
	public GameObject PlaneA;
	public GameObject PlaneB;
    public GameObject eye;
	public Material start_Mate;

	int ScreenWidth;
	int ScreenHeight;

	Texture2D TextureShot;

	Vector3 TopLeft_Pl_W;
	Vector3 BottomLeft_Pl_W;
	Vector3 TopRight_Pl_W;
	Vector3 BottomRight_Pl_W;

	void Start () {
		ScreenWidth = Screen.width;
		ScreenHeight = Screen.height;

		// Allocated once at Start with the screen size of that moment; ReadPixels later uses these
		// same stored dimensions.
		TextureShot = new Texture2D (ScreenWidth, ScreenHeight, TextureFormat.RGB24, false);
	}

    void Update()
    {
    }

    public void SetMaterialTran()
	{
        eye.SetActive(false);
		Skin.GetComponent<Renderer> ().material = start_Mate;
	}

	public void ScreenShot_Button()
	{
		StartCoroutine (Shot ());
	}

	IEnumerator Shot()
	{
		// The frame must be fully rendered before ReadPixels copies it, hence the wait for end of
		// frame.
		yield return new WaitForEndOfFrame ();
		TopLeft_Pl_W = area.TL_T.position;
		BottomLeft_Pl_W = area.BL_T.position;
		TopRight_Pl_W = area.TR_T.position;
		BottomRight_Pl_W = area.BR_T.position;
		// Accessing Renderer.material yields this renderer's own material instance, leaving
		// start_Mate itself untouched.
		Skin.GetComponent<Renderer> ().material.SetVector ("_Uvpoint1", new Vector4 (TopLeft_Pl_W.x, TopLeft_Pl_W.y, TopLeft_Pl_W.z, 1));
		Skin.GetComponent<Renderer> ().material.SetVector ("_Uvpoint2", new Vector4 (BottomLeft_Pl_W.x, BottomLeft_Pl_W.y, BottomLeft_Pl_W.z, 1));
		Skin.GetComponent<Renderer> ().material.SetVector ("_Uvpoint3", new Vector4 (TopRight_Pl_W.x, TopRight_Pl_W.y, TopRight_Pl_W.z, 1));
		Skin.GetComponent<Renderer> ().material.SetVector ("_Uvpoint4", new Vector4 (BottomRight_Pl_W.x, BottomRight_Pl_W.y, BottomRight_Pl_W.z, 1));
		// The second argument false means the projection targets the screen, not a render texture.
		Matrix4x4 P = GL.GetGPUProjectionMatrix(Camera.main.projectionMatrix, false);
		Matrix4x4 V = Camera.main.worldToCameraMatrix;
		Matrix4x4 VP = P * V;
		Skin.GetComponent<Renderer> ().material.SetMatrix ("_VP", VP);
		TextureShot.ReadPixels (new Rect (0, 0, ScreenWidth, ScreenHeight), 0, 0);
		TextureShot.Apply ();
		Skin.GetComponent<Renderer> ().material.mainTexture = TextureShot;
        eye.SetActive(true);
        PlaneA.SetActive (false);
		PlaneB.SetActive (false);
	}
}
