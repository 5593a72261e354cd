/*
 * Holds the shared state of the creature scene: a static instance, the large creature's life and
 * health slider, and the objects the creature scripts switch on and off. While this component is
 * enabled, the close button calls Reset.
 */
using DG.Tweening;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.UI;

public class Year_YinzhangContorl : MonoBehaviour
{
    public GameObject nianshouUI;
    public GameObject xiaoNianshouUI;
    public GameObject nianshou;
    public GameObject xiaonianshou;
    public GameObject baozhaji;
    public Slider xuetiao;
    public Button closeBtn;
    public GameObject chickUI;
    public GameObject texiao;
    public float danianshouLife;
    public GameObject chick;


    public static Year_YinzhangContorl instance;

    private void Awake()
    {
        instance = this;
    }

    private void OnEnable()
    {
        closeBtn.onClick.AddListener(Reset);
    }
    private void OnDisable()
    {
        closeBtn.onClick.RemoveListener(Reset);
    }

    public void Reset()
    {
        // Life 10 with the slider at 1 matches the creature's life-times-0.1 display. Both
        // creatures are hidden and placed at their parent's origin, turned 180° about y.
        xuetiao.value = 1;
        danianshouLife = 10;
        chick.SetActive(false);
        texiao.SetActive(false);
        nianshouUI.SetActive(false);
        xiaoNianshouUI.SetActive(false);
        chickUI.SetActive(false);

        nianshou.SetActive(false);
        xiaonianshou.SetActive(false);

        baozhaji.SetActive(true);

        nianshou.transform.localPosition = Vector3.zero;
        nianshou.transform.localRotation = Quaternion.Euler(0, 180, 0);
        xiaonianshou.transform.localPosition = Vector3.zero;
        xiaonianshou.transform.localRotation = Quaternion.Euler(0, 180, 0);

    }
}
