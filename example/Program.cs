using UnityEngine;
using UnityEngine.SceneManagement;

// Plays the Unity player's part for the home scene: registers it, loads it and runs frames until
// Application.Quit or a few seconds have passed. The engine prints the log as it goes.
public static class Program
{
    public static void Main()
    {
        // Web requests go to the web server stand-in on this machine (README: how to start it).
        if (System.Environment.GetEnvironmentVariable("GAME_WEB_BASE") == null)
        {
            System.Environment.SetEnvironmentVariable("GAME_WEB_BASE", "http://127.0.0.1:8089");
        }
        EngineHost.Reset();
        EngineHost.RegisterScene(HomeScene.Name, HomeScene.Build);
        SceneManager.LoadScene(HomeScene.Name);
        EngineHost.RunUntil(() => false, 3f);
        Debug.Log("Version text: " + GameObject.Find("VersionText").GetComponent<UnityEngine.UI.Text>().text);
    }
}
