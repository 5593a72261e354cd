/*
 * Runs a timed countdown on this object's Image each time it is enabled. It plays the rocket audio
 * and steps through five sprites, 1.2 seconds apart. After a further 2.5 seconds it sets the
 * rocket controller's fire flag and then deactivates itself. Update also hides it as soon as the
 * rocket object is inactive, and deactivation stops the running coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CountDown : MonoBehaviour
{

    public Sprite[] nums;
    private Image img;
    public Space_RocketController rocket;
    public AudioSource rocketAudio;
    public GameObject num;
    public GameObject rocketObj;

    void Awake()
    {
        img = GetComponent<Image>();
    }

    void OnEnable()
    {
        Reset();
        StartCoroutine(StartCountDown());
    }
    void Update()
    {
        if (!rocketObj.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// nums needs at least five sprites, because indices 0 to 4 are shown in order.
    /// </summary>
    private IEnumerator StartCountDown()
    {
        img.sprite = nums[0];
        rocketAudio.clip = Resources.Load<AudioClip>("Audio/Spaces/Rocket/all");
        rocketAudio.Play();
        yield return new WaitForSeconds(1.2f);
        num.GetComponent<Image>().SetNativeSize();
        img.sprite = nums[1];

        yield return new WaitForSeconds(1.2f);
        num.GetComponent<Image>().SetNativeSize();
        img.sprite = nums[2];

        yield return new WaitForSeconds(1.2f);
        num.GetComponent<Image>().SetNativeSize();
        img.sprite = nums[3];
        yield return new WaitForSeconds(1.2f);
        num.GetComponent<Image>().SetNativeSize();
        img.sprite = nums[4];
        yield return new WaitForSeconds(2.5f);
        rocket.fire = true;
        yield return new WaitForSeconds(0.1f);
        gameObject.SetActive(false);

    }

    void Reset()
    {
        img.sprite = nums[0];
    }

}
