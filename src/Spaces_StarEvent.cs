using DG.Tweening;
using UnityEngine;

public class Spaces_StarEvent : MonoBehaviour {

    void Start()
    {
        EventTriggerListener.Get(transform).onEnter += Enter;        
        EventTriggerListener.Get(transform).onExit += Exit;
        EventTriggerListener.Get(transform).onClick += Click;
    }

    /// <summary>
    /// Exit divides by the same factor Enter multiplies by, so a finished enter and exit pair
    /// restores the original scale.
    /// </summary>
    public void Enter()
    {
        transform.DOScale(transform.localScale * 1.35f, 0.1f);
    }

    public void Exit()
    {
        transform.DOScale(transform.localScale / 1.35f, 0.1f);
    }

    public void Click()
    {
        Spaces_VRManager.instance.LerpToStar(transform);
    }
}
