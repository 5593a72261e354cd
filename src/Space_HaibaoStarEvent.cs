/*
 * Drives one star in a poster view. A click tweens the star to a fixed centre point and enlarges
 * it, fills the shared manager's text fields, and plays a clip named after the object. Click reads
 * the manager's centreStar list: with exactly one entry it moves straight away, and otherwise it
 * first sends the entry at index 0 back to its rest position and scale. Fangda and Suoxiao grow
 * and shrink the star and show or hide its name label.
 */
using UnityEngine;
using DG.Tweening;

public class Space_HaibaoStarEvent : MonoBehaviour
{
    /// <summary>
    /// canSuoxiao and canFangda alternate. Each is cleared when its method starts, and the other is
    /// set when the 0.2 second tween ends, so callers can check them to avoid overlapping grow and
    /// shrink.
    /// </summary>
    [HideInInspector]
    public bool canSuoxiao;
    [HideInInspector]
    public bool canFangda;
    /// <summary>
    /// Scale captured in Start; Fangda resets to it before growing so repeated grows do not
    /// compound.
    /// </summary>
    private Vector3 starScale;

    public Transform downTransfrom;
    [HideInInspector]
    public Space_HaibaoCentreStar centreStar;

    private Vector3 centrePostion = new Vector3(0,0,-4.5f);

    public Transform _name;
    public string textL;
    public string textR;
    public string title;

    void Start()
    {
        canSuoxiao = false;
        canFangda = true;
        starScale = transform.localScale;
       // The added component records this star's rest transform and the scale it is tweened back
       // to when another star takes the centre. Moon gets 3 times its start scale and every other
       // star 1.8 times, e.g. 1 becomes 1.8.
       centreStar= this.gameObject.AddComponent<Space_HaibaoCentreStar>();
        centreStar.downTrans = downTransfrom;
        centreStar.trans = transform;
        if (gameObject.name=="Moon")
        {
             centreStar.scale=transform.localScale*3f;
        }
        else
        {
            centreStar.scale = transform.localScale * 1.8f;
        }
       
    }
    void OnEnable()
    {
        transform.GetComponent<Collider>().enabled = true;
    }
    public void Click()
    {
        // The close button stays disabled until doMove's move tween completes and re-enables it.
        Space_HaibaoManager.instance.closeBtn.enabled = false;
        Space_HaibaoManager.instance.myAudio.Stop();
        Debug.Log(Space_HaibaoManager.instance.centreStar.Count);
        if (Space_HaibaoManager.instance.centreStar.Count == 1)
        {
           doMove();
        }
        else
        {
            // Sends the current centre star back to its down position and stored scale over 1
            // second. It leaves the list, and its collider comes back, only when the move ends.
            // This star starts its own move after 0.5 seconds.
            Space_HaibaoCentreStar star = Space_HaibaoManager.instance.centreStar[0];
            star.trans.DOMove(star.downTrans.position, 1).SetEase(Ease.InOutQuint).SetAutoKill().OnComplete(() =>
            {
                Space_HaibaoManager.instance.centreStar.RemoveAt(0);
                star.trans.GetComponent<Collider>().enabled = true;
            });
            Invoke("doMove", 0.5f);
            star.trans.DOScale(star.scale, 1).SetEase(Ease.InOutQuint).SetAutoKill();
        }
      
    }
    public void doMove()
    {
        Space_HaibaoManager.instance.textStarInfoL.text = textL;
        Space_HaibaoManager.instance.textStarInfoR.text = textR;
        Space_HaibaoManager.instance.titleInfo.text = title;

        transform.DOMove(centrePostion, 1).SetEase(Ease.InOutQuad).SetAutoKill().OnComplete(()=> {
            Space_HaibaoManager.instance.closeBtn.enabled = true;
        });
        // Uranus ends at absolute scale 7.2, Saturn at 6.2 and every other star at 12. Audio
        // starts when the scale tween completes.
        if (transform.gameObject.name=="Uranus")
        {
            transform.DOScale(7.2f, 1).SetEase(Ease.InOutQuint).SetAutoKill().OnComplete(()=> {
                PlayAudio();
            });
        }
        else if (transform.gameObject.name == "Saturn")
        {
            transform.DOScale(6.2f, 1).SetEase(Ease.InOutQuint).SetAutoKill().OnComplete(() => {
                PlayAudio();
            });
        }
        else
        {
            transform.DOScale(12, 1).SetEase(Ease.InOutQuint).SetAutoKill().OnComplete(() => {
                PlayAudio();
            });
        }       
    }

    public void PlayAudio()
    {
        // The clip path is the folder plus the object name, e.g. Audio/Spaces/haibao/Mars; the as
        // cast leaves null when no AudioClip is found there.
        Space_HaibaoManager.instance.myAudio.clip = Resources.Load("Audio/Spaces/haibao/" + transform.gameObject.name) as AudioClip;
        Space_HaibaoManager.instance.myAudio.Play();
    }


    public void Fangda()
    {
        canFangda = false;

        // Resetting to starScale first makes the target exactly 1.2 times (Sun) or 1.8 times
        // (others) the start scale, e.g. 2 becomes 2.4 or 3.6.
        transform.localScale = starScale;
        _name.gameObject.SetActive(true);
        if (gameObject.name=="Sun")
        {
            transform.DOScale(transform.localScale*1.2f, .2f).SetEase(Ease.InOutQuad).SetAutoKill().OnComplete(() => {
                canSuoxiao = true;
            });
        }
        else
        {
            transform.DOScale(transform.localScale*1.8f, .2f).SetEase(Ease.InOutQuad).SetAutoKill().OnComplete(() => {
                canSuoxiao = true;
            });
        }
        
    }
    public void Suoxiao()
    {
        canSuoxiao = false;       
        _name.gameObject.SetActive(false);
        if (gameObject.name == "Sun")
        {
            // Divides the current scale by the same factor Fangda used, so after a full grow it
            // lands back on starScale, e.g. 3.6 / 1.8 = 2.
            transform.DOScale(transform.localScale /1.2f, 0.2f).SetEase(Ease.InOutQuad).SetAutoKill().OnComplete(() => {
                canFangda = true;
            });
        }
        else
        {
            transform.DOScale(transform.localScale /1.8f, 0.2f).SetEase(Ease.InOutQuad).SetAutoKill().OnComplete(() => {
                canFangda = true;
            });
        }        
    }
}
