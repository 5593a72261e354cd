using UnityEngine;

/// <summary>
/// Hands a scene to the open scene's LoadSceneManager with the scene's group (its loading image),
/// VersionName.Home for a scene that has none.
/// </summary>
public static class SceneLoader
{
    public static void Load(string sceneName)
    {
        string versionName;
        if (!new SceneName().svName.TryGetValue(sceneName, out versionName))
        {
            versionName = VersionName.Home;
        }
        Object.FindObjectOfType<LoadSceneManager>().Load(sceneName, versionName);
    }
}
