/*
 * Button handlers for this scene. ChangeScene only shows a message. Return fades the camera out
 * and loads the named scene, and Exit does the same for a fixed scene.
 */
using UnityEngine;
using System.Collections;


public class LoadScene : MonoBehaviour
{
    public CameraFadeToLoadScene cameraFadeToLoadScene;

    public bool isDouble;
    public void ChangeScene()
    {
        
            Messages.ShowMessage("发射完毕!");
    }

    IEnumerator load()
    {
        
        yield return new WaitForSeconds(1.5f);
       
        Messages.ShowMessage("正在加载...");
    }

    public void Return(string sceneName)
    {
        cameraFadeToLoadScene.FadeOutDirectToLoadScene(sceneName);
    }

    public void Exit()
    {
       
        // Exit always goes back to the AR solar system scene.
        cameraFadeToLoadScene.FadeOutDirectToLoadScene(SceneName.AR_Spaces);
    }
    
}
