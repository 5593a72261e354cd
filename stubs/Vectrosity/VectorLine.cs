// Stand-in for Vectrosity (namespace Vectrosity): a VectorLine keeps its points on its own GameObject; no drawing.
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity
{
    public enum LineType { Continuous, Discrete, Points }

    public class VectorLine
    {
        public List<Vector3> points3;
        public Material material;
        readonly GameObject gameObject;

        public VectorLine(string name, List<Vector3> points, float width, LineType lineType)
        {
            points3 = points;
            gameObject = new GameObject(name, typeof(RectTransform));
        }

        public RectTransform rectTransform { get { return gameObject.GetComponent<RectTransform>(); } }

        public static void SetCamera3D(Camera camera) { }

        // The last point closes the circle on the first. With no points yet, the list's capacity is used.
        public void MakeCircle(Vector3 origin, Vector3 up, float radius)
        {
            int count = points3.Count > 0 ? points3.Count : points3.Capacity;
            Quaternion tilt = Quaternion.FromToRotation(Vector3.up, up);
            points3.Clear();
            for (int i = 0; i < count; i++)
            {
                float a = 2 * Mathf.PI * i / (count - 1);
                points3.Add(origin + tilt * new Vector3(Mathf.Cos(a), 0, Mathf.Sin(a)) * radius);
            }
        }

        public void Draw3DAuto()
        {
            if (!gameObject.GetComponent<MeshRenderer>()) gameObject.AddComponent<MeshRenderer>().sharedMaterial = material;
        }
    }
}
