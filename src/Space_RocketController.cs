/*
 * Controls a rocket launch. Fire hides the hand and enables the countdown object, which later sets
 * fire. While the animator's takeoff flag is on, Update keeps smoke and flame shown. Reset puts
 * everything back; it runs on enable and whenever the AR close button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class Space_RocketController : MonoBehaviour
{
    public GameObject rocket_Fly;
    public Animator anim;
    public GameObject theFire;
    public GameObject smoke;
    public GameObject hand;
    public Space_Rocket rocket;
    public GameObject countDown;
    [HideInInspector]
    public bool fire;

    void Awake()
    {

    }

    void OnEnable()
    {
        
     
        ARManager.instance.button_Close.GetComponent<Button>().onClick.AddListener(Reset);
        Reset();
    }

    void OnDisable()
    {
        // Unity's bool check skips the removal if the close button object has already been
        // destroyed.
        if (ARManager.instance.button_Close)
        {
            ARManager.instance.button_Close.GetComponent<Button>().onClick.RemoveListener(Reset);
        }
    }

    void Update()
    {
        if (fire)
        {
            anim.SetBool("takeoff", true);
        }
        if (anim.GetBool("takeoff"))
        {
            smoke.SetActive(true);
            theFire.SetActive(true);
        }
    }
    public void Fire()
    {

        hand.SetActive(false);
        countDown.SetActive(true);
    }

    public void Reset()
       
    {
        countDown.SetActive(false);
        fire = false;
        anim.SetBool("takeoff", false);
        smoke.SetActive(false);
        theFire.SetActive(false);
    }

}
