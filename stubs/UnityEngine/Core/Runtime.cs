// Stand-in for the Unity engine: time, input, screen, application, device, PlayerPrefs and the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;

        internal static void BeginFrame(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = 0f;
            frameCount = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }

    public static class Input
    {
        private static readonly List<Action> s_Pending = new List<Action>();
        private static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
        private static readonly bool[] s_Mouse = new bool[3];
        private static readonly bool[] s_MouseDown = new bool[3];
        private static readonly bool[] s_MouseUp = new bool[3];
        internal static float mouseX;
        internal static float mouseY;

        public static Vector3 mousePosition { get; internal set; }
        public static Vector3 acceleration { get; internal set; }

        internal static void Queue(Action inputEvent)
        {
            s_Pending.Add(inputEvent);
        }

        internal static void KeyEvent(KeyCode key, bool down)
        {
            // Presses are dropped and only releases are kept, for GetKeyUp.
            if (!down) { s_Up.Add(key); }
        }

        internal static void MouseEvent(Vector2 position, int button, bool down)
        {
            mousePosition = position;
            s_Mouse[button] = down;
            if (down) { s_MouseDown[button] = true; }
            else { s_MouseUp[button] = true; }
        }

        internal static void BeginFrame()
        {
            foreach (Action inputEvent in s_Pending) { inputEvent(); }
            s_Pending.Clear();
        }

        internal static void EndFrame()
        {
            s_Up.Clear();
            Array.Clear(s_MouseDown, 0, 3);
            Array.Clear(s_MouseUp, 0, 3);
        }

        internal static void Reset()
        {
            s_Pending.Clear();
            EndFrame();
            Array.Clear(s_Mouse, 0, 3);
            mouseX = mouseY = 0f;
            mousePosition = Vector3.zero;
            acceleration = Vector3.zero;
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return s_Up.Contains(key);
        }

        public static bool GetMouseButton(int button)
        {
            return s_Mouse[button];
        }

        public static bool GetMouseButtonDown(int button)
        {
            return s_MouseDown[button];
        }

        public static bool GetMouseButtonUp(int button)
        {
            return s_MouseUp[button];
        }

        public static float GetAxis(string axisName)
        {
            // Any other axis name gives 0 here, whereas Unity throws an ArgumentException for an
            // axis that is not set up in the Input Manager.
            return axisName == "Mouse X" ? mouseX : axisName == "Mouse Y" ? mouseY : 0f;
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1920;
        public static int height { get; internal set; } = 1080;
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        // The project setting: the Version in Game.csproj.
        public static string version
        {
            get { return typeof(Application).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion.Split('+')[0]; }
        }

        public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static string dataPath
        {
            get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); }
        }

        public static string streamingAssetsPath
        {
            get { return Path.Combine(dataPath, "StreamingAssets"); }
        }

        // The environment variable GAME_PERSISTENT_DATA, else a folder under the temp folder.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_PERSISTENT_DATA") ?? Path.Combine(Path.GetTempPath(), "game-persistent");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            EngineHost.SendQuit();
        }

        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL " + url);
            // Nothing is opened, whereas Unity passes the URL to the platform's browser or
            // handler.
            EngineHost.LastOpenedURL = url;
        }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                string seed = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
                byte[] hash = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(seed));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }

        public static string deviceModel
        {
            get { return "Stand-in phone"; }
        }
    }

    // Kept in a file under persistentDataPath.
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> s_Values;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); }
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (s_Values == null)
                {
                    s_Values = File.Exists(FilePath)
                        ? System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                }
                return s_Values;
            }
        }

        private static void Set(string key, string value)
        {
            Values[key] = value;
            // The whole file is rewritten on every set, whereas Unity keeps changes in memory
            // until PlayerPrefs.Save or quitting.
            File.WriteAllText(FilePath, System.Text.Json.JsonSerializer.Serialize(s_Values));
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value.ToString());
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out string v) ? v : defaultValue;
        }

        public static void DeleteAll()
        {
            s_Values = new Dictionary<string, string>();
            File.Delete(FilePath);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            EngineHost.WriteLog(message == null ? "Null" : message.ToString());
        }

        public static void Log(object message, Object context)
        {
            // The context is ignored, whereas Unity uses it to highlight that object in the Editor
            // when the message is selected.
            Log(message);
        }

        public static void LogError(object message)
        {
            EngineHost.WriteLog("Error: " + message);
        }

        public static void DrawRay(Vector3 start, Vector3 dir)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }

    // The phone's device calls: the stand-in logs them.
    public static class Handheld
    {
        public static void Vibrate()
        {
            Debug.Log("Handheld.Vibrate");
        }
    }

    public class AndroidJavaClass
    {
        private readonly string m_ClassName;

        public AndroidJavaClass(string className)
        {
            m_ClassName = className;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            // Only a log line is written, whereas Unity calls the named static Java method through
            // JNI.
            Debug.Log("AndroidJavaClass " + m_ClassName + "." + methodName + "(" + string.Join(", ", args) + ")");
        }
    }
}
