/*
 * Passes this component's enable and disable on to go; the enable and disable flags turn off
 * either direction on its own.
 */
using UnityEngine;
public class AutoEnableGameObject : MonoBehaviour {
    public GameObject go;
    public bool enable=true;
    public bool disable = true;

    void OnEnable()
    {
        if (go && enable)
        {
            go.SetActive(true);
        }

    }
    void OnDisable()
    {
        if (go&&disable)
        {
            go.SetActive(false);
        }
    }
}
