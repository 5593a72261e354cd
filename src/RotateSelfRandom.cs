using UnityEngine;
public class RotateSelfRandom : MonoBehaviour {
    public float min=0;
    public float max=180;
    Vector3 ram;

    void Start()
    {
        // Each axis gets a fixed random rate between min and max, in degrees per second, applied
        // in world space.
        ram = new Vector3(Random.Range(min,max),Random.Range(min,max),Random.Range(min,max));
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(ram * Time.deltaTime, Space.World);
        
    }
}
