/*
 * Opens the movie scene only when PlayerPrefs has the License-Dinosaurs key, the key VerifyUser
 * writes as License- plus the version name. It fades out through the assigned
 * CameraFadeToLoadScene. Without the key, it shows a message saying the software is not yet
 * authorised.
 */
using DG.Tweening;
using UnityEngine;
using Vuforia;

public class Dinosaurs_LabController : MonoBehaviour
{
    public CameraFadeToLoadScene fade;
    // Use this for initialization
    void Start()
    {
    }

    public void EnterMovieScene()
    {
        if (PlayerPrefs.HasKey("License-Dinosaurs"))
        {
            fade.FadeOutToLoadScene("VRScene_Dinosaurs_Movie");
        }
        else
        {
            Messages.ShowMessage("尚未授权,请返回首页软件授权处验证!");
        }
    }
}
