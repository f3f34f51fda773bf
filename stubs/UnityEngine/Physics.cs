// A stand-in for the Unity engine: axis-aligned box colliders, their messages, raycasts and the camera.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        internal virtual bool Bounds(out Vector3 min, out Vector3 max) { min = max = Vector3.zero; return false; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
        /// <summary>
        /// Box bounds here ignore rotation and parent scale, so the box stays axis-aligned and
        /// sized by localScale; a Unity BoxCollider turns with its transform and uses the world
        /// scale.
        /// </summary>
        internal override bool Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 s = transform.localScale, c = transform.position + new Vector3(center.x * s.x, center.y * s.y, center.z * s.z);
            Vector3 h = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) / 2;
            min = c - h; max = c + h;
            return true;
        }
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static Collider[] Live()
        {
            return Engine.comps.OfType<Collider>().Where(c => !c.destroyed && c.go.Live && c.go.activeInHierarchy).ToArray();
        }

        internal static void Step()
        {
            Collider[] cs = Live();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cs.Length; i++)
            {
                if (!cs[i].Bounds(out Vector3 amin, out Vector3 amax)) continue;
                for (int j = i + 1; j < cs.Length; j++)
                {
                    if (cs[i].go == cs[j].go || !cs[j].Bounds(out Vector3 bmin, out Vector3 bmax)) continue;
                    if (amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z)
                        now.Add((cs[i], cs[j]));
                }
            }
            foreach ((Collider a, Collider b) in touching.ToArray())
                if (!now.Contains((a, b)) && (a.isTrigger || b.isTrigger)) Send(a, b, "OnTriggerExit");
            foreach ((Collider a, Collider b) in now)
            {
                bool was = touching.Contains((a, b));
                // Solid pairs get only OnCollisionEnter here, with no OnCollisionStay or
                // OnCollisionExit, and no Rigidbody is needed for any message; Unity sends all
                // three collision messages and needs a Rigidbody on one side.
                if (a.isTrigger || b.isTrigger) Send(a, b, was ? "OnTriggerStay" : "OnTriggerEnter");
                else if (!was) { Send(a, b, "OnCollisionEnter"); }
            }
            touching = now;
        }

        static void Send(Collider a, Collider b, string message)
        {
            bool collision = message == "OnCollisionEnter";
            if (Alive(a) && Alive(b)) Message(a.go, message, collision ? (object)new Collision { collider = b } : b);
            if (Alive(a) && Alive(b)) Message(b.go, message, collision ? (object)new Collision { collider = a } : a);
        }

        static bool Alive(Collider c) { return !c.destroyed && c.go.activeInHierarchy; }

        static void Message(GameObject g, string name, object arg)
        {
            foreach (MonoBehaviour m in g.comps.OfType<MonoBehaviour>().ToArray())
                if (m.started && !m.destroyed) Engine.Call(m, name, arg);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            foreach (Collider c in Live())
            {
                if (!c.Bounds(out Vector3 min, out Vector3 max)) continue;
                // A ray that starts inside a box hits it at distance 0 here; Unity's Raycast does
                // not report a collider that contains the ray's origin.
                float near = 0, far = maxDistance;
                if (Slab(ray.origin.x, ray.direction.x, min.x, max.x, ref near, ref far)
                    && Slab(ray.origin.y, ray.direction.y, min.y, max.y, ref near, ref far)
                    && Slab(ray.origin.z, ray.direction.z, min.z, max.z, ref near, ref far) && near < hitInfo.distance)
                    hitInfo = new RaycastHit { collider = c, distance = near };
            }
            return hitInfo.collider != null;
        }

        static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(d) < 1e-8f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }

    /// <summary>A perspective camera of 60 degrees on a 1280x720 screen.</summary>
    public class Camera : Behaviour
    {
        internal const float width = 1280, height = 720;
        public Vector3 ScreenToViewportPoint(Vector3 position) { return new Vector3(position.x / width, position.y / height, position.z); }
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float t = (float)Math.Tan(Math.PI / 6);
            Vector3 d = new Vector3((pos.x / width * 2 - 1) * t * width / height, (pos.y / height * 2 - 1) * t, 1);
            return new Ray(transform.position, transform.rotation * d);
        }
    }
}
