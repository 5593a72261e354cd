/*
 * Spins the object around world axes at a rate picked once in Start: each axis gets its own random
 * value, in degrees per second, between min and max.
 */
using UnityEngine;
public class RotateSelfRandom : MonoBehaviour {
    public float min=0;
    public float max=180;
    Vector3 rate;

    void Start()
    {
        rate = new Vector3(Random.Range(min,max),Random.Range(min,max),Random.Range(min,max));
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(rate * Time.deltaTime, Space.World);
        
    }
}
