/*
 * Each SetAni call sets the animator's "begin" flag and then inverts it, so the calls alternate
 * true, false, true.
 */
using UnityEngine;

public class MenuTween : MonoBehaviour
{
    private Animator ant;
    private bool begin = true;

    private void Awake()
    {
        ant = GetComponent<Animator>();
    }

    public void SetAni()
    {
        ant.SetBool("begin", begin);
        begin = !begin;
    }
}
