/*
 * Draws this object's orbit as a circle in the XZ plane, centred on the world origin. Its radius
 * is this object's distance from the origin at Start. Awake finds the camera and the orbit root by
 * tag. Start then registers the camera, builds and draws the line, and parents it under that root.
 */
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

public class Spaces_DrawCircleLine : MonoBehaviour
{

    public Material lineMaterial;
    public int orbitLineResolution = 150;
    private Camera mainCamera;
    private Transform orbitLineRoot;
    private VectorLine line;

    void Awake()
    {
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        orbitLineRoot = GameObject.FindGameObjectWithTag("OrbitLine").transform;
    }

    void Start()
    {
        VectorLine.SetCamera3D(mainCamera);

        line = new VectorLine("OrbitLine_" + gameObject.name, new List<Vector3>(orbitLineResolution), 2, LineType.Continuous);
        line.material = lineMaterial;

        line.MakeCircle(Vector3.zero, Vector3.up, Vector3.Distance(transform.position, Vector3.zero));

        line.Draw3DAuto();
        line.rectTransform.SetParent(orbitLineRoot);
    }
}
