/*
 * Every frame starts a tween of this object's local position toward the target's position minus
 * offest, lasting lerpTime seconds.
 */
using UnityEngine;
using DG.Tweening;

public class LerpToTaget : MonoBehaviour {
    public Transform target;
    public Vector3 offest = new Vector3(0,.5f,0);
    public float lerpTime = .5f;
    void Update () {
            transform.DOLocalMove(target.position-offest, lerpTime);
    }
}
