/*
 * Each frame, while Main's Y rotation is between 90 and 200 degrees, this object tweens to
 * lookRoate over 1.5 seconds. Between 0 and 74 degrees it tweens back to zero rotation, and at
 * other angles it is left alone.
 */
using UnityEngine;
using DG.Tweening;

public class AssistantLookAt : MonoBehaviour
{

    public Transform Main;
    public Vector3 lookRoate = new Vector3(335.89f, 298.09f, 9.35f);
    void Update()
    {
        if (Main.eulerAngles.y > 90 && Main.eulerAngles.y < 200)
        {
            transform.DORotate(lookRoate, 1.5f);
        }
        else if (Main.eulerAngles.y < 74 && Main.eulerAngles.y > 0)
        {
            transform.DORotate(new Vector3(0, 0, 0), 1.5f);
        }
    }
}
