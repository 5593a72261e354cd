/// <summary>
/// Holds the string constants Home, Dinosaurs, Spaces and Year, each equal to its own name.
/// </summary>
public class VersionName
{
    public const string Home = "Home";
    public const string Dinosaurs = "Dinosaurs";
    public const string Spaces = "Spaces";
    public const string Year = "Year";
}
