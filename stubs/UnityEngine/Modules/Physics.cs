// Stand-in for the Unity engine's physics (Collider, BoxCollider, Rigidbody, RaycastHit, Physics):
// every collider is an axis-aligned box (rotation is ignored). Raycasts hit the nearest box; each
// fixed step moves rigidbodies by their velocity and sends trigger messages for overlapping boxes
// when one is a trigger; each frame sends OnMouseDown/Drag/Up to the collider under the mouse.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;

        public Collider()
        {
            Physics.s_Colliders.Add(this);
        }

        public bool enabled { get; set; } = true;

        internal virtual Vector3 localCenter
        {
            get { return Vector3.zero; }
        }

        internal virtual Vector3 localSize
        {
            get { return Vector3.one; }
        }

        internal bool live
        {
            get { return this && enabled && gameObject.activeInHierarchy; }
        }

        // The world box: center and size scaled by the object's scale, placed at its position.
        internal void GetBox(out Vector3 min, out Vector3 max)
        {
            Vector3 s = transform.lossyScale, c = transform.position + Vector3.Scale(localCenter, s);
            Vector3 e = Vector3.Scale(localSize, s) * 0.5f;
            e = new Vector3(Mathf.Abs(e.x), Mathf.Abs(e.y), Mathf.Abs(e.z));
            min = c - e;
            max = c + e;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override Vector3 localCenter
        {
            get { return center; }
        }

        internal override Vector3 localSize
        {
            get { return size; }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public Rigidbody()
        {
            Physics.s_Bodies.Add(this);
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;

        public Transform transform
        {
            get { return collider ? collider.transform : null; }
        }
    }

    public static class Physics
    {
        internal static readonly List<Collider> s_Colliders = new List<Collider>();
        internal static readonly List<Rigidbody> s_Bodies = new List<Rigidbody>();
        private static HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();
        private static GameObject s_MouseTarget;

        static Physics()
        {
            EngineHost.FixedStep += Simulate;
            EngineHost.MouseStep += SendMouseEvents;
            EngineHost.Resetting += () =>
            {
                s_Colliders.Clear();
                s_Bodies.Clear();
                s_Touching.Clear();
                s_MouseTarget = null;
            };
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
        {
            hitInfo = default(RaycastHit);
            foreach (Collider c in s_Colliders)
            {
                if (!c.live) { continue; }
                c.GetBox(out Vector3 min, out Vector3 max);
                Vector3 o = ray.origin, d = ray.direction;
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                if (Slab(o.x, d.x, min.x, max.x, ref near, ref far) && Slab(o.y, d.y, min.y, max.y, ref near, ref far)
                    && Slab(o.z, d.z, min.z, max.z, ref near, ref far) && near >= 0f && near <= maxDistance)
                {
                    maxDistance = near;
                    hitInfo = new RaycastHit { point = ray.GetPoint(near), collider = c };
                }
            }
            return hitInfo.collider != null;
        }

        private static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (d == 0f) { return o >= min && o <= max; }
            float t1 = (min - o) / d, t2 = (max - o) / d;
            near = Mathf.Max(near, Mathf.Min(t1, t2));
            far = Mathf.Min(far, Mathf.Max(t1, t2));
            return near <= far;
        }

        private static void Simulate(float dt)
        {
            s_Bodies.RemoveAll(b => !b);
            s_Colliders.RemoveAll(c => !c);
            foreach (Rigidbody b in s_Bodies.ToArray())
            {
                // Only velocity moves a body here: there is no gravity and no collision response,
                // both of which Unity's Rigidbody applies by default.
                if (b.gameObject.activeInHierarchy) { b.transform.position += b.velocity * dt; }
            }
            List<Collider> live = s_Colliders.FindAll(c => c.live);
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    // Any pair with a trigger gets messages here even when neither object has a
                    // Rigidbody, while Unity sends trigger messages only when at least one of the
                    // two has a Rigidbody or CharacterController.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap(a, b)) { now.Add((a, b)); }
                }
            }
            foreach ((Collider, Collider) p in now) { SendTrigger(p, s_Touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter"); }
            foreach ((Collider, Collider) p in s_Touching)
            {
                if (!now.Contains(p)) { SendTrigger(p, "OnTriggerExit"); }
            }
            s_Touching = now;
        }

        private static bool Overlap(Collider a, Collider b)
        {
            a.GetBox(out Vector3 amin, out Vector3 amax);
            b.GetBox(out Vector3 bmin, out Vector3 bmax);
            return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
        }

        private static void SendTrigger((Collider a, Collider b) p, string message)
        {
            if (p.a && p.a.gameObject.activeInHierarchy) { p.a.gameObject.SendMessage(message, p.b, SendMessageOptions.DontRequireReceiver); }
            if (p.b && p.b.gameObject.activeInHierarchy) { p.b.gameObject.SendMessage(message, p.a, SendMessageOptions.DontRequireReceiver); }
        }

        private static void SendMouseEvents()
        {
            if (Input.GetMouseButtonDown(0))
            {
                Camera cam = Camera.main;
                // Unlike Unity, which also sends OnMouseEnter, OnMouseOver, OnMouseExit and
                // OnMouseUpAsButton, this stub sends only OnMouseDown, OnMouseDrag and OnMouseUp,
                // and only to the object hit on press.
                s_MouseTarget = cam && Raycast(cam.ScreenPointToRay(Input.mousePosition), out RaycastHit hit) ? hit.collider.gameObject : null;
                SendMouse("OnMouseDown");
            }
            else if (Input.GetMouseButton(0))
            {
                SendMouse("OnMouseDrag");
            }
            if (Input.GetMouseButtonUp(0))
            {
                SendMouse("OnMouseUp");
                s_MouseTarget = null;
            }
        }

        private static void SendMouse(string message)
        {
            if (s_MouseTarget && s_MouseTarget.activeInHierarchy) { s_MouseTarget.SendMessage(message, SendMessageOptions.DontRequireReceiver); }
        }
    }
}
