/*
 * Keeps obj in the opposite state: hidden while this component is enabled, shown when it is
 * disabled.
 */
using UnityEngine;

public class DisableGameObject : MonoBehaviour {

    public GameObject obj;

    void OnEnable()
    {
        obj.SetActive(false);
    }
    void OnDisable()
    {
        obj.SetActive(true);
    }
}
