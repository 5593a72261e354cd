/*
 * Shows or hides one assigned object when DoActive is called.
 */
using UnityEngine;

public class ActiveGameObject : MonoBehaviour {

    public GameObject obj;

    public void DoActive(bool active)
    {
        obj.SetActive(active);
    }
}
