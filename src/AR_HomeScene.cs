/*
 * Switches scenes from the AR menu: ChooseScene logs the chosen name to analytics, shows the
 * loading panel and closes it once the single-mode async load finishes, while Escape returns
 * straight to HomeScene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class AR_HomeScene : MonoBehaviour {

    
    /// <summary>
    /// AR应用按钮
    /// </summary>
    public void ChooseHomeScene()
    {
        SceneManager.LoadSceneAsync("HomeScene");
    }

    public void ChooseScene(string name)
    {
        StartCoroutine(loadScene(name));

        Umeng.Analytics.Event("choose_AR_VRButton",name);

        LoadingPanel.Show();
    }

    IEnumerator loadScene(string name)
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(name,LoadSceneMode.Single);
        yield return async;
        if(async.isDone)
        {
            LoadingPanel.Close();
        }
    }

	// Update is called once per frame
	void Update () {
        // Checked every frame; the synchronous load of HomeScene replaces this scene.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            SceneManager.LoadScene("HomeScene");
        }
	}

    public void Enter()
    {
        Messages.ShowMessage("敬请期待!");
    }

    public void LoadUrl()
    {
        Application.OpenURL("https://cdn.example/d479218b7de95da3d2de.jpg");
    }
}
