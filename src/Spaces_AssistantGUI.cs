/*
 * Each Show call toggles this object's scale between one and zero over 0.2 seconds, starting with
 * a grow to one.
 */
using UnityEngine;
using DG.Tweening;
public class Spaces_AssistantGUI : MonoBehaviour {

    bool openNext = true;
    public void Show()
    {
        if (openNext)
        {
            Debug.Log(1);
            transform.DOScale(Vector3.one, .2f).SetAutoKill();
            openNext = !openNext;
        }
        else
        {
            Debug.Log(2);
            transform.DOScale(Vector3.zero, .2f).SetAutoKill();
            openNext = !openNext;
        }
    }
}
