/*
 * A component that only holds two transforms and a scale vector.
 */
using UnityEngine;

public class Space_HaibaoCentreStar : MonoBehaviour {
    public Transform downTrans;
    public Transform trans;
    public Vector3 scale;

}
