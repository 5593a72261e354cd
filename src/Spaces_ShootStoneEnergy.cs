/*
 * Refills a charge bar over addTime seconds and shows the ready text once it is full. It then
 * stops until UseEnergy clears the shared flag, which starts the next refill from zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class Spaces_ShootStoneEnergy : MonoBehaviour {
    public Scrollbar scrollBar;
    private float tmpTime;
    public float addTime = 2f;
    public CommonGazeInputModule input;
    public Text readyText;
    /// <summary>
    /// Static, so every instance shares it and UseEnergy needs no reference; Start resets it on
    /// each new instance.
    /// </summary>
    private static bool weaponReady = false;
    void Start()
    {
        weaponReady = false;
    }

    public static void UseEnergy()
    {
        weaponReady = false;
    }
    void Update () {
        if(!weaponReady)
        {
            tmpTime += Time.deltaTime;
            if(tmpTime <= addTime)
            {
                readyText.gameObject.SetActive(false);
                // With addTime 2 and 1 s elapsed, the bar size is 0.5.
                scrollBar.size = tmpTime / addTime;
            }
            else
            {
                scrollBar.size = 1f;
                tmpTime = 0f;
                readyText.gameObject.SetActive(true);
                weaponReady = true;
            }
        }
	}

}
