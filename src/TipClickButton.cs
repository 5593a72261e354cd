/*
 * Until a PlayerPrefs key named after this GameObject exists, shows img near the tracked AR object
 * whenever layer 0 of ant is in its "idle" state. Once the key exists, it hides img and removes
 * this component.
 */
using UnityEngine;
using UnityEngine.UI;
public class TipClickButton : MonoBehaviour {
    public Image img;
    public bool showTip;
    public Animator ant;

    void Awake()
    {
        
        
    }

    void LateUpdate()
    {
        if(!PlayerPrefs.HasKey(gameObject.name))
        {

            AnimatorStateInfo info = ant.GetCurrentAnimatorStateInfo(0);
            if (ARManager.instance.nowTrackingObject && info.IsName("idle"))
            {
               
                img.gameObject.SetActive(true);
               
                Vector2 pos = Camera.main.WorldToScreenPoint(ARManager.instance.nowTrackingObject.transform.position);
                // The image is offset by 400 units left and 200 down from the object's screen
                // position.
                img.rectTransform.localPosition = new Vector2(pos.x - 400, pos.y - 200);
            }
        }

        if (PlayerPrefs.HasKey(gameObject.name))
        {

            img.gameObject.SetActive(false);
            Destroy(this);

        }

       
    }
}
