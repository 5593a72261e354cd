// Stand-in for UnityEngine.Ray: an origin and a direction that is kept normalised.
using System;

namespace UnityEngine
{
    public struct Ray
    {
        private Vector3 dir;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            dir = direction.normalized;
        }

        public Vector3 origin { get; set; }

        public Vector3 direction
        {
            get { return dir; }
            set { dir = value.normalized; }
        }

        public Vector3 GetPoint(float distance) => origin + dir * distance;

        public override string ToString() => FormattableString.Invariant($"Origin: {origin}, Dir: {dir}");
    }
}
