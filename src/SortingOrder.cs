/*
 * Sets this object's renderer sortingOrder in Start; the default of -1 draws it behind renderers
 * with a higher order in the same sorting layer.
 */
using UnityEngine;

public class SortingOrder : MonoBehaviour {
    public int order = -1;

    void Start()
    {
        GetComponent<Renderer>().sortingOrder = order;
    }
}
