/*
 * On Shot, casts a ray forward from gun. On a hit, it takes a Bullet from the LeanPool at the
 * gun's position and rotation, passes it the hit point, and returns it to the pool after 5
 * seconds.
 */
using UnityEngine;
using Lean;
public class ShotScript : MonoBehaviour {
    public Transform gun;  
    
    public void Shot()
    {
        GetCollider();
    }

    void GetCollider()
    {
        // Ray normalizes its direction, so the factor of 10 only sets the length of the debug
        // line; the cast itself has no distance limit.
        Vector3 direction = gun.TransformDirection(Vector3.forward) * 10;
        Ray ray = new Ray(gun.position, direction);
        Debug.DrawRay(gun.position, direction);

        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            GameObject go = LeanPool.Spawn(Resources.Load("Prefabs/Bullet") as GameObject);
       
            
            // A pooled object may still carry the position from its last use; that is the value
            // logged here, before it is moved.
            Debug.Log(go.transform.position);
            go.transform.position = gun.position;
            go.transform.rotation = gun.rotation;
            go.GetComponent<Bullet>().SetBullet(hit.point);
            LeanPool.Despawn (go, 5);
        }
    }
}
