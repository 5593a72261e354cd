/*
 * Polls the left mouse button each frame to track a drag, storing the latest axis deltas.
 * LateUpdate rotates the object by those deltas in world space while onDrag is set or tempSpeed is
 * non-zero. Otherwise it spins the object around world up at -10 degrees per second.
 */
using UnityEngine;

public class Spaces_TouchRotate : MonoBehaviour
{
    private bool onDrag;
    private bool Draged;
    float speed = 3;
    private float tempSpeed;
    private float axisX;
    private float axisY;
    float r = 10;
    float cXY;
    float size = 2.2f;
    string nowTag;
    bool can;

    void MouseDown()//当手指按下的时候     
    {
        axisX = 0;
        axisY = 0;
        can = false;
        Draged = false;
    }


    void MouseDrag()//手指拖动时     
    {
        onDrag = true;
        Draged = true;
        axisX = -Input.GetAxis("Mouse X");
        axisY = Input.GetAxis("Mouse Y");
        if (axisX < 0.05 && axisY < 0.05)
        {
            Draged = false;
        }
        cXY = Mathf.Sqrt(axisX * axisX + axisY * axisY);
        if (cXY == 0)
        {
            cXY = 1;
        }

    }

    void MouseUp()
    {
        onDrag = false;
    }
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
        // On the press frame, MouseDrag runs first and MouseDown then zeroes the deltas, so the
        // first frame of a drag rotates by nothing. On the release frame only MouseUp runs,
        // because GetMouseButton is already false.
        if (Input.GetMouseButton(0))
        {
            MouseDrag();
        }
        if (Input.GetMouseButtonUp(0))
        {
            MouseUp();
        }
        if (Input.GetMouseButtonDown(0))
        {
            MouseDown();
        }
    }

    void LateUpdate()
    {
       if (!onDrag&&tempSpeed==0)
       {
            gameObject.transform.Rotate(-Vector3.up * Time.deltaTime * 10, Space.World);
       }
       else if (onDrag||tempSpeed!=0)
       {
            gameObject.transform.Rotate(new Vector3(axisY, axisX, 0), Space.World);
       }
        
    }
}
