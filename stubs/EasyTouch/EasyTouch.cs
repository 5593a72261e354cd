// Stand-in for EasyTouch Controls (ETCJoystick, ETCAxis, ETCInput): the host moves the thumb and presses buttons.
using System.Collections.Generic;
using UnityEngine;

public class ETCAxis
{
    public string name;
    public float axisValue;

    public ETCAxis(string name) { this.name = name; }
}

public class ETCJoystick : MonoBehaviour
{
    public ETCAxis axisX = new ETCAxis("Horizontal"), axisY = new ETCAxis("Vertical");
    public float tmSpeed = 1;
    public bool lerpRotation = true;
    bool isActivated = true;
    Vector2 thumb;

    public bool activated
    {
        get { return isActivated; }
        set { isActivated = value; Apply(); }
    }

    public float nowSpeed { get { return isActivated ? tmSpeed * Mathf.Min(1, thumb.magnitude) : 0; } }

    // Stick angle in degrees: 0 straight up, 90 right, -90 left, ±180 down.
    public float ff { get { return isActivated && thumb != Vector2.zero ? Mathf.Atan2(thumb.x, thumb.y) * Mathf.Rad2Deg : 0; } }

    public void MoveThumb(float x, float y)
    {
        thumb = new Vector2(x, y);
        Apply();
    }

    public void ReleaseThumb() { MoveThumb(0, 0); }

    void Apply()
    {
        axisX.axisValue = isActivated ? thumb.x : 0;
        axisY.axisValue = isActivated ? thumb.y : 0;
    }

    void OnEnable() { ETCInput.joysticks.Add(this); }
    void OnDisable() { ETCInput.joysticks.Remove(this); }
}

public static class ETCInput
{
    internal static readonly List<ETCJoystick> joysticks = new List<ETCJoystick>();
    static HashSet<string> pressed = new HashSet<string>(), down = new HashSet<string>();

    static ETCInput()
    {
        EngineHost.Resetting += () => { joysticks.Clear(); pressed.Clear(); down.Clear(); };
        EngineHost.MouseStep += () => { down = pressed; pressed = new HashSet<string>(); };
    }

    public static float GetAxis(string axisName)
    {
        foreach (var j in joysticks)
        {
            if (j.axisX.name == axisName) return j.axisX.axisValue;
            if (j.axisY.name == axisName) return j.axisY.axisValue;
        }
        return 0;
    }

    /// <summary>
    /// In this stub a button is down only in the frame after the host presses it; EasyTouch reads
    /// the state of an ETCButton in the scene instead.
    /// </summary>
    public static bool GetButtonDown(string buttonName) { return down.Contains(buttonName); }

    // Host: the button reads as down during the next frame.
    public static void PressButton(string buttonName) { pressed.Add(buttonName); }
}

namespace HedgehogTeam.EasyTouch { }
