/*
 * Each time this object is enabled, takes a footprint from the pool and places it at this
 * position, turned to the parent's yaw minus 90 degrees. It is scaled to 3 times manager.scale
 * (1.5 for a scale of 0.5) and returned to the pool after DespawnDelay seconds.
 */
using UnityEngine;
using Lean;

public class InstantiateFootprint : MonoBehaviour {

    public BaoLongAnimationManager manager;
	GameObject foot;

	public float DespawnDelay = 8f;

    void Start()
    {
		foot = Resources.Load ("Prefabs/Footprint") as GameObject;
    }
    
    void OnEnable()
    {
		GameObject footObj = LeanPool.Spawn (Resources.Load ("Prefabs/Footprint") as GameObject,transform.position,Quaternion.Euler(new Vector3(0,transform.parent.eulerAngles.y-90,0)), null);
        footObj.transform.localScale = new Vector3(3 * manager.scale, 3 * manager.scale, 3 * manager.scale);
		LeanPool.Despawn (footObj, DespawnDelay);
    }

}
