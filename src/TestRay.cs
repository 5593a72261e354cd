/*
 * Shoot takes a prefab from the pool at the origin of the camera ray under the mouse and gives its
 * Rigidbody a velocity along this object's forward axis, not along the ray. The ball returns to
 * the pool after 4 seconds.
 */
using UnityEngine;
using Lean;
public class TestRay : MonoBehaviour {
    public Camera myCamera;
    GameObject tempBall;
    public float ballSpeed;
	// Use this for initialization
	void Start () {
	
	}
    public void Shoot(GameObject Prefab)
    {
        Ray theRay = myCamera.ScreenPointToRay(Input.mousePosition);

        GameObject tempBall = LeanPool.Spawn(Prefab, theRay.origin, Quaternion.identity);
        tempBall.GetComponent<Rigidbody>().velocity = transform.forward * ballSpeed;
        LeanPool.Despawn (tempBall, 4);
    }
}
