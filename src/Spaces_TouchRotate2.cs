/*
 * Rotates this object through Unity's OnMouse callbacks, which fire only for presses that hit this
 * object's collider. While it is dragged, and after release until Rigid's multiplier reaches zero,
 * it rotates by the stored deltas scaled by that multiplier. When idle it spins around world up at
 * -10 degrees per second.
 */
using UnityEngine;

public class Spaces_TouchRotate2 : MonoBehaviour
{
    public bool onDrag;
    public bool Draged;
    float speed = 3;
    private float tempSpeed;
    private float axisX;
    private float axisY;
    public float r = 10;
    float cXY;
    public float size = 2.2f;
    string nowTag;
    bool can;

    void OnMouseDown()//当手指按下的时候     
    {
        axisX = 0;
        axisY = 0;
        can = false;
        Draged = false;
    }


    void OnMouseDrag()//手指拖动时     
    {
        onDrag = true;
        Draged = true;
        axisX = -Input.GetAxis("Mouse X");
        if (Mathf.Abs(axisX) < 0.05 && Mathf.Abs(axisY) < 0.05)
        {
            Draged = false;
        }
        cXY = Mathf.Sqrt(axisX * axisX + axisY * axisY);
        if (cXY == 0)
        {
            cXY = 1;
        }

    }

    void OnMouseUp()
    {
        onDrag = false;
    }
    /// <summary>
    /// Holds tempSpeed at speed while dragging, and after release lowers it each call by 15 * speed
    /// * deltaTime / cXY. For example, with speed 3 and cXY 1 at 60 fps it drops 0.75 per call,
    /// from 3 to 0 in four calls, and the else branch then keeps it at zero.
    /// </summary>
    private float Rigid()
    {
        if (onDrag)
        {
            tempSpeed = speed;
        }
        else if (tempSpeed > 0)
        {
            if (cXY != 0)
            {
                tempSpeed -= 15 * speed * Time.deltaTime / cXY;
            }

        }
        else
        {
            can = false;
            tempSpeed = 0;
        }
        return tempSpeed;
    }
    void Update()
    {
        if (!onDrag&&tempSpeed==0)
        {
            gameObject.transform.Rotate(-Vector3.up * Time.deltaTime * 10, Space.World);
        }
        else if (onDrag||tempSpeed!=0)
        {
            gameObject.transform.Rotate(new Vector3(axisY, axisX, 0) * Rigid(), Space.World);
        }
    }
}
