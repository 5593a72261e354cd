/*
 * Fires the animator's "click" trigger each time Click is called.
 */
using UnityEngine;

public class HomePage_ElementAnimationClick : MonoBehaviour
{
    private Animator ant;

    private void Awake()
    {
        ant = GetComponent<Animator>();
    }

    public void Click()
    {
        ant.SetTrigger("click");
    }
}
