/*
 * Takes a screenshot in three steps. CaptureScreen hides the UI camera, shows the watermark and
 * mutes audio under the tracked AR object. GetCaptures reads the rendered frame into a texture,
 * shows it in rawImage and restores the UI. SavePic writes the PNG to a timestamped file and
 * passes its path to a native Android helper, and CloseShotPic undoes the muting and the preview.
 */
using UnityEngine;
using System;
using System.IO;
using UnityEngine.UI;

public class ScreenShot : MonoBehaviour {

    public Camera uiCamera;
    public RawImage rawImage;
    public GameObject waterMark;

	public static string imagePath;
	private AudioSource[] aus;

	private AndroidJavaClass jc;
		
	private const string BasePath = "/mnt/sdcard/法兰克百科/照片";
	public static string SDCardImagePath; //文件的绝对路径

	void Awake()
	{
		jc = new AndroidJavaClass ("com.selvalia.libforunity.NativeUtils");
		imagePath = Application.persistentDataPath + "/ScreenShot.png";
	}

	void Start () {
	}
	
	public void CaptureScreen(){
        uiCamera.enabled = false;
        waterMark.SetActive(true);
        StartCoroutine(GetCaptures());
		if (ARManager.instance.nowTrackingObject) {
			Umeng.Analytics.Event ("AR_Photo", ARManager.instance.nowTrackingObject.name);
			aus = ARManager.instance.nowTrackingObject.GetComponentsInChildren<AudioSource> ();
			if (aus != null) {
				for (int i = 0; i < aus.Length; i++) {
					aus [i].mute = true;
				}
			}
		}
	}

	System.Collections.IEnumerator GetCaptures(){
		// ReadPixels waits for the end of the frame so that the frame rendered without the UI
		// camera is complete.
		yield return new WaitForEndOfFrame ();
		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D (width, height, TextureFormat.RGB24, false);
		tex.ReadPixels (new Rect (0, 0, width, height), 0, 0);
		tex.Apply ();
		byte[] imagebytes = tex.EncodeToPNG ();
        rawImage.texture = tex;
        rawImage.gameObject.SetActive (true);

        waterMark.SetActive(false);
        uiCamera.enabled = true;
        yield return new WaitForSeconds(0.1f);
        SavePic(imagebytes);

    }

	private void SavePic(byte[] by){
		try
		{
			if (!Directory.Exists(BasePath))
			{
				Directory.CreateDirectory(BasePath);
			}
			//将照片保存至本地SD卡中
			DateTime now = System.DateTime.Now;
			// Names use yyyyMMdd_HHmmss from local time, so they sort by capture time; two
			// captures in the same second share a name and the later write replaces the file.
			string timeStamp = string.Format("{0:yyyyMMdd_HHmmss}", now);

			SDCardImagePath = "/mnt/sdcard/法兰克百科/照片/IMG_" + timeStamp+".png";

			File.WriteAllBytes(SDCardImagePath, by);
            Messages.ShowMessage("已保存至:SD卡/法兰克百科");
		}
		catch (Exception e)
		{
			Debug.LogError(e.Message);
			return;
		}
		// Runs only when the write succeeded, with the new photo's path.
		jc.CallStatic ("SavePhoto", SDCardImagePath);
	}

	public void CloseShotPic(){
		if (aus != null) {
			for (int i = 0; i < aus.Length; i++) {
				aus [i].mute = false;
			}
		}
		aus = null;
		rawImage.texture = null;
        rawImage.gameObject.SetActive(false);
		// Once rawImage no longer holds the screenshot texture, the unload can reclaim assets that
		// nothing references.
		Resources.UnloadUnusedAssets ();
	}
}
