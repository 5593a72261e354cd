/*
 * ShowMessage stores text in static fields so it can be called from anywhere; the next Update of a
 * Messages instance shows it and clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class Messages : MonoBehaviour {
    public Text text;
    public GameObject mesPanel;
    static  bool canShow = false;
    static string mes = null;

    void Update()
    {
        if (canShow)
        {
            text.text = mes;
            // Turning the panel off and then on again restarts its enable handling even when it is
            // already visible.
            mesPanel.SetActive(false);
            mesPanel.SetActive(true);
            canShow = false;
        }
    }

    public static void ShowMessage(string str)
    {
        canShow = true;
        mes = str;
    }
	
}
