/*
 * Fires by raycasting along the gun's forward axis: any hit spawns a pooled bullet aimed at the
 * hit point, and a hit on a collider named "Enemy" freezes its EnemyAI. It also keeps a health
 * count from 0 up to max_blood, shown by the first max_blood children of bloodUI_root, where icon
 * i is visible while blood is greater than i.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Lean;

public class Player : MonoBehaviour {

    Transform model;
    public Transform gun;
	public Transform bloodUI_root;

    RaycastHit hit;

    public LayerMask lay;

	private int max_blood = 5;
	private int blood = 5;
	List<GameObject> bloodUIs = new List<GameObject> ();

	public int Max_blood{
		get{ return max_blood; }
	}

	public int Blood{
		get{ return blood; }
	}

    /// <summary>
    /// bloodUI_root needs at least max_blood children, or GetChild throws.
    /// </summary>
    void Start () {
		for (int i = 0; i < max_blood; i++) {
			bloodUIs.Add (bloodUI_root.GetChild (i).gameObject);
		}
    }

	public void Fire(){
		GetCollider ();
	}

    void GetCollider()
    {
        // The factor 10 only sets the length of the debug line; Physics.Raycast without a distance
        // checks out to infinity.
        Vector3 forward = gun.TransformDirection(Vector3.forward) * 10;
        Ray ray = new Ray(gun.position, forward);
        Debug.DrawRay(gun.position, forward);
        if (Physics.Raycast(ray, out hit))
        {
			GameObject bullet = LeanPool.Spawn(Resources.Load ("Prefabs/Bullet") as GameObject);
            Debug.Log(bullet.transform.position);
			bullet.transform.position = gun.position;
			bullet.transform.rotation = gun.rotation;
            bullet.GetComponent<Bullet>().SetBullet(hit.point);
			// The bullet goes back to the pool after 5 seconds whether or not it hit an enemy.
			LeanPool.Despawn (bullet,5);
            if (hit.collider.name == "Enemy")
            {
                Debug.Log("hits");
                hit.collider.GetComponent<EnemyAI>().Frozen();
            }
        }
    }

	public void ReturnBlood(){
		blood = max_blood;
		for (int i = 0; i < max_blood; i++) {
			bloodUIs [i].SetActive (true);
		}
	}

	public void ReduceBlood(){
		// Decrement first, then hide: at 5 blood the count drops to 4 and icon index 4 is hidden.
		blood--;
		bloodUIs [blood].SetActive (false);
	}

	/// <summary>
	/// Gives back one blood and re-shows its icon; at full health nothing changes.
	/// </summary>
	public void AddBlood(){
		if (blood < max_blood) {
			bloodUIs [blood++].SetActive (true);
		}
	}
}
