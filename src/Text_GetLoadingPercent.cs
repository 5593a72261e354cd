/*
 * Writes the sibling Slider's value as a whole percentage. The value is truncated and assumed to
 * be in 0–1, so 0.456 shows "45%".
 */
using UnityEngine;
using UnityEngine.UI;

public class Text_GetLoadingPercent : MonoBehaviour 
{
    public Text m_text;
    Slider m_slider;
    float percent;
    void Awake()
    {
        m_slider = GetComponent<Slider>();
    }
    void Start()
    {
    }
    public void SetPercentText()
    {
        percent = m_slider.value * 100;
        m_text.text = (int)(percent)+ "%";
    }
}
