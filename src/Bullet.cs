/*
 * Moves the object in a straight line to endPoint at 25 units per second, e.g. 50 units takes 2 s,
 * and activates its first child on arrival.
 */
using UnityEngine;
using DG.Tweening;

public class Bullet : MonoBehaviour
{
    public void SetBullet(Vector3 endPoint)
    {
        float distance = Vector3.Distance(transform.position, endPoint);
        Debug.Log(distance);
        transform.DOMove(endPoint, distance / 25f).OnComplete(delegate
        {
            transform.GetChild(0).gameObject.SetActive(true);
        }).SetEase(Ease.Linear).SetAutoKill();
    }

    private void OnDisable()
    {
    }
}
