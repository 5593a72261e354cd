/*
 * Shows the device battery level as text and as a bar sprite, and refreshes both every 10 seconds.
 * The level is read from the Linux sysfs capacity file, and the fallback is "100" if the read
 * fails.
 */
using UnityEngine;
using System;
using System.IO;


public class GetButtery : MonoBehaviour
{

   
    public TextMesh text;
    public SpriteRenderer butterySp;
    string batteryLevel;
    float maxLevel = 8.5f;
    float minLevel = 0.5f;
   
    void Start()
    {
        InvokeRepeating("SetBatteryInfo", 0f, 10f);
    }
    void SetBatteryInfo()
    {
         batteryLevel = GetBatteryLevel();
        // int.Parse accepts the trailing newline in the file because it allows surrounding
        // whitespace.
        SetBatteryScale(int.Parse(batteryLevel));
        text.text = GetBatteryLevel().Trim() + "%";

    }
    void SetBatteryScale(int sc)
    {
        // The bar is 8.5 wide at 100%. For example, 20% gives 1.7 (orange), 5% gives 0.425,
        // clamped to 0.5 (red), and 30% gives 2.55 (white).
        float scale = sc * maxLevel / 100.0f;

        Debug.Log(scale);
        if (scale <= minLevel)
        {
            scale = minLevel;
            butterySp.color = Color.red;
        }
        else if (scale > minLevel && scale < 2.5)
        {
            butterySp.color = new Color(1f, 164f / 255f, 0f);
        }
        else
        {
            butterySp.color = Color.white;
        }
        butterySp.transform.localScale = new Vector3(scale, 1.1f, 1);
    }

    string GetBatteryLevel()
    {

        try
        {
            // Files under /sys only exist on Linux-based systems such as Android; elsewhere the
            // read throws and the catch below returns "100".
            return File.ReadAllText("/sys/class/power_supply/battery/capacity");
        }
        catch (Exception ex)
        {
            Debug.Log("Failed to read battery power " + ex.Message);
            return "100";
        }
    }
}
