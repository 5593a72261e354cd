using DG.Tweening;
using UnityEngine;

public class Spaces_StarEvent : MonoBehaviour {

    Vector3 startScale;

    void Start()
    {
        startScale = transform.localScale;
        EventTriggerListener.Get(transform).onEnter += Enter;        
        EventTriggerListener.Get(transform).onExit += Exit;
        EventTriggerListener.Get(transform).onClick += Click;
    }

    /// <summary>
    /// Enter grows to 1.35 times the starting scale and Exit goes back to it, so an exit restores
    /// the original scale however soon it follows the enter.
    /// </summary>
    public void Enter()
    {
        transform.DOScale(startScale * 1.35f, 0.1f);
    }

    public void Exit()
    {
        transform.DOScale(startScale, 0.1f);
    }

    public void Click()
    {
        Spaces_VRManager.instance.LerpToStar(transform);
    }
}
