/*
 * Makes the object face the camera: each frame it copies the camera's rotation and then applies a
 * fixed offset that turns world up onto Normal.
 */
using UnityEngine;

public class FaceToCamera : MonoBehaviour {

    public Camera m_Camera;

    Quaternion direction;
    public Vector3 Normal=new Vector3(0.0f,1.0f,0.0f);
 
    void Awake()
    {
  
        // This replaces any camera assigned in the Inspector.
        m_Camera = Camera.main;
    }

	void Start () {
	  direction= Quaternion.FromToRotation(new Vector3(0, 1, 0), Normal);
	}
	
	void Update () {
	   //原本向量a，调整为向量b，实际上，两个向量的差A变化对应的角度变化
		transform.rotation = m_Camera.transform.rotation * direction;
	}
}
