/*
 * Captures the rendered screen into a texture and puts it on the Skin renderer. Along with it, the
 * skin material receives the four corner world positions from Area as _Uvpoint1 to _Uvpoint4 and
 * the camera's view-projection matrix as _VP. Area starts the capture, and DrawARManager.Resume
 * calls SetMaterialTran to put the starting material back.
 */
using UnityEngine;
using System.Collections;

public class GetScreenTexture : MonoBehaviour {

	public GameObject Skin;
	public Area area;
	public GameObject PlaneA;
	public GameObject PlaneB;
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

		// Sized once from the screen at Start; a later resolution change is not picked up.
		TextureShot = new Texture2D (ScreenWidth, ScreenHeight, TextureFormat.RGB24, false);
	}


	public void SetMaterialTran()
	{
		Skin.GetComponent<Renderer> ().material = start_Mate;
	}

	public void ScreenShot_Button()
	{
		StartCoroutine (Shot ());
	}

	IEnumerator Shot()
	{
		// ReadPixels reads the current frame buffer, so it must wait until the frame has finished
		// rendering.
		yield return new WaitForEndOfFrame ();
        TopLeft_Pl_W = area.TL_T.position;
		BottomLeft_Pl_W = area.BL_T.position;
		TopRight_Pl_W = area.TR_T.position;
		BottomRight_Pl_W = area.BR_T.position;
		// Renderer.material returns a per-renderer instance, so these values do not change the
		// start_Mate asset.
		Skin.GetComponent<Renderer> ().material.SetVector ("_Uvpoint1", new Vector4 (TopLeft_Pl_W.x, TopLeft_Pl_W.y, TopLeft_Pl_W.z, 1));
		Skin.GetComponent<Renderer> ().material.SetVector ("_Uvpoint2", new Vector4 (BottomLeft_Pl_W.x, BottomLeft_Pl_W.y, BottomLeft_Pl_W.z, 1));
		Skin.GetComponent<Renderer> ().material.SetVector ("_Uvpoint3", new Vector4 (TopRight_Pl_W.x, TopRight_Pl_W.y, TopRight_Pl_W.z, 1));
		Skin.GetComponent<Renderer> ().material.SetVector ("_Uvpoint4", new Vector4 (BottomRight_Pl_W.x, BottomRight_Pl_W.y, BottomRight_Pl_W.z, 1));
		// false marks the matrix for rendering to the screen rather than to a render texture.
		Matrix4x4 P = GL.GetGPUProjectionMatrix(Camera.main.projectionMatrix, false);
		Matrix4x4 V = Camera.main.worldToCameraMatrix;
		Matrix4x4 VP = P * V;
		Skin.GetComponent<Renderer> ().material.SetMatrix ("_VP", VP);
		TextureShot.ReadPixels (new Rect (0, 0, ScreenWidth, ScreenHeight), 0, 0);
		TextureShot.Apply ();
		Skin.GetComponent<Renderer> ().material.mainTexture = TextureShot;
		PlaneA.SetActive (false);
		PlaneB.SetActive (false);
	}
}
