/*
 * Pushes timeScale into the global Time.timeScale every frame, clamping negative values to zero
 * first.
 */
using UnityEngine;

public class SetTimeScale : MonoBehaviour {

  public float timeScale=1;
	
	
	void Update () {
        if (timeScale<=0)
        {
            timeScale = 0;
        }
		Time.timeScale = timeScale;
	}

    public void ResetTimeScale(float num)
    {
        timeScale = num;
    }
}
