using UnityEngine;

public class GyroScreen : MonoBehaviour
{
    private float x_BG;
    private float x_GA;
    public RectTransform BG;
    public RectTransform GA;

    // Update is called once per frame
    private void Update()
    {
        // Tilt, capped at ±0.5, accumulates every frame. BG moves 2.8 per unit of tilt and GA only
        // 1.5, which gives the parallax. BG is clamped to ±80 and GA to ±45.
        x_BG += getAcceleration(Input.acceleration.x) * 2.8f;
        x_GA += getAcceleration(Input.acceleration.x) * 1.5f;
        if (x_BG < -80f)
        {
            x_BG = -80f;
        }
        else if (x_BG > 80f)
        {
            x_BG = 80f;
        }

        if (x_GA < -45f)
        {
            x_GA = -45f;
        }
        else if (x_GA > 45f)
        {
            x_GA = 45f;
        }

        BG.anchoredPosition = new Vector2(x_BG, 0);
        GA.anchoredPosition = new Vector2(x_GA, 0);
    }

    private float getAcceleration(float acc)
    {
        if (acc >= 0.5f)
        {
            return 0.5f;
        }

        return Mathf.Max(acc, -0.5f);
    }
}
