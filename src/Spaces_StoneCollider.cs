/*
 * Highlights a pointer target by fading its sprite to a translucent cyan on enter and back to
 * fully transparent on exit. A click hands the object to Spaces_VRManager.LerpToStone.
 */
using UnityEngine;
using DG.Tweening;

public class Spaces_StoneCollider : MonoBehaviour {
    public GameObject render;
    void Start()
    {
        EventTriggerListener.Get(transform).onEnter += Enter;
        EventTriggerListener.Get(transform).onExit += Exit;
        EventTriggerListener.Get(transform).onClick += Click;
    }

    public void Enter()
    {
        // Only alpha differs between enter and exit: 0.25 here against 0 on exit.
        render.GetComponent<SpriteRenderer>().DOColor(new Color(139f/255, 241f/255, 1, 0.25f), 0.1f);
    }

    public void Exit()
    {
        render.GetComponent<SpriteRenderer>().DOColor(new Color(139f / 255, 241f / 255, 1, 0f / 255), 0.1f);
    }

    public void Click()
    {
        Spaces_VRManager.instance.LerpToStone(transform);
    }
}
