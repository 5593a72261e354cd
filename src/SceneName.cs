/*
 * Scene name constants, plus svName, a map from some of these scene names to a group label
 * ("Home", "Dinosaurs" or "Spaces"). Each new SceneName builds its own copy of the map.
 */
using System.Collections.Generic;

public class SceneName
{

    public const string Home = "HomeScene";
    public const string AR_Home = "AR_HomeScene";

    public const string AR_Try = "ARScene_Try";
    public const string VR_Home = "VR_HomeScene";
    public const string VR_EnterTip = "VR_EnterTip";

    public const string AR_Dinosaurs = "ARScene_Dinosaurs";
    public const string VR_Dinosaurs_Lab = "VRScene_Dinosaurs_Lab";
    public const string VR_Dinosaurs_Movie = "VRScene_Dinosaurs_Movie";
    public const string AR_Spaces = "ARScene_Spaces";
    public const string VR_Spaces_Home = "VRScene-Spaces_Home";
    public const string VR_Spaces_Infos = "VRScene-Spaces_Infos";
    public const string VR_Spaces_Lab = "VRScene_Spaces_Lab";
    public const string VR_Spaces_Stone = "VRScene-Spaces_Stone";

    public Dictionary<string, string> svName;
    public SceneName()
    {
        svName = new Dictionary<string, string>();

        // Dictionary.Add throws on a repeated key, so each scene can appear only once. Home,
        // AR_Home, AR_Try, VR_EnterTip and AR_Spaces have no entry, so reading them through the
        // indexer throws.
        svName.Add(SceneName.VR_Home, "Home");


        svName.Add(SceneName.AR_Dinosaurs, "Dinosaurs");
        svName.Add(SceneName.VR_Dinosaurs_Lab, "Dinosaurs");
        svName.Add(SceneName.VR_Dinosaurs_Movie, "Dinosaurs");

        svName.Add(SceneName.VR_Spaces_Home, "Spaces");
        svName.Add(SceneName.VR_Spaces_Infos, "Spaces");
        svName.Add(SceneName.VR_Spaces_Lab, "Spaces");
        svName.Add(SceneName.VR_Spaces_Stone, "Spaces");

    }
}
