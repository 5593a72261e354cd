using UnityEngine;

public class DirectionTranslate: MonoBehaviour {

    public float speed = 1.8f;
    public Vector3 direction = Vector3.back;
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {

        // Moves in local space. With the defaults that is 1.8 units per second backward.
        transform.Translate(direction * Time.deltaTime * speed);
	}
}
