/*
 * Sliders tweens the cubes' scale to slider value × multiple over 0.2 s, from zero at Start; with
 * value 0.5 and multiple 2, the scale becomes 1. DoJia and DoJian step the slider by 0.2.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class testSlider : MonoBehaviour {
    public Transform cubes;
    public Slider slider;
    public float multiple = 1f;
	void Start () {
        cubes.localScale = Vector3.zero;
    }
	
	void Update () {
	
	}
    
    public void Sliders()
    {
        cubes.DOScale(Vector3.one * slider.value* multiple, 0.2f);
    }
    public void DoJia()
    {
        slider.value += 0.2f;
    }
    public void DoJian()
    {
        slider.value -= 0.2f;
    }
}
