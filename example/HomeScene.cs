/*
 * Builds the home scene in code: Build creates one GameObject per manager, adds its component and
 * fills the fields that component reads, so the panels, texts and QR controller are wired before
 * any frame runs. Panel gives an empty GameObject set active or inactive, and UI gives a new
 * GameObject of that name carrying one component. Program registers Build under Name with the
 * engine host, which runs it when that scene is loaded.
 */
using UnityEngine;
using UnityEngine.UI;

// The home scene as the Unity player would load it: HomeManager with VerifyUser, the quit and
// register panels and a QRManager holding QRDecode and its scanner; LoadingPanel; Messages;
// SetVersion; VersionController; UmengStart; UmengManager.
public static class HomeScene
{
    public const string Name = "HomeScene";

    public static GameObject Panel(string name, bool active)
    {
        var go = new GameObject(name);
        go.SetActive(active);
        return go;
    }

    public static T UI<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    public static void Build()
    {
        var home = new GameObject("HomeManager");
        HomeManager manager = home.AddComponent<HomeManager>();
        manager.verifyUser = home.AddComponent<VerifyUser>();
        manager.quitePanel = Panel("QuitPanel", false);
        manager.registerPanel = Panel("RegisterPanel", false);

        manager.QRManager = new GameObject("QRManager");
        QRDecode decode = manager.QRManager.AddComponent<QRDecode>();
        decode.e_qrController = Panel("QRCamera", false).AddComponent<QRCodeDecodeController>();

        LoadingPanel loading = new GameObject("LoadingPanel").AddComponent<LoadingPanel>();
        loading.panel = Panel("Loading", false);

        Messages messages = new GameObject("Messages").AddComponent<Messages>();
        messages.text = UI<Text>("MessageText");
        messages.mesPanel = Panel("MessagePanel", false);

        // SetVersion and its Text sit on two separate GameObjects; the Text one is named
        // VersionText, the name Program looks up after the frames have run.
        UI<SetVersion>("Version").text = UI<Text>("VersionText");

        VersionController version = new GameObject("VersionController").AddComponent<VersionController>();
        version.panels = Panel("UpdatePanel", false);
        version.title = UI<Text>("UpdateTitle");
        version.contents = UI<Text>("UpdateContents");

        new GameObject("Umeng").AddComponent<UmengStart>();
        new GameObject("UmengManager").AddComponent<UmengManager>();
    }
}
