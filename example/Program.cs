using UnityEngine;
using UnityEngine.SceneManagement;

// Plays the Unity player's part for the home scene: registers it, loads it and runs frames until
// Application.Quit or a few seconds have passed. The engine prints the log as it goes.
public static class Program
{
    public static void Main()
    {
        EngineHost.Reset();
        EngineHost.RegisterScene(HomeScene.Name, HomeScene.Build);
        SceneManager.LoadScene(HomeScene.Name);
        EngineHost.Run(3f);
        Debug.Log("Version text: " + GameObject.Find("VersionText").GetComponent<UnityEngine.UI.Text>().text);
    }
}
