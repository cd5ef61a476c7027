// Stand-in for the Unity engine (UnityEngine): plain physics. Boxes that start to overlap send
// trigger or collision messages; rigidbodies move by their velocity; rays find the nearest box.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        /// <summary>
        /// There is no gravity, mass or drag, unlike Unity's Rigidbody, which falls under gravity
        /// by default.
        /// </summary>
        public Vector3 velocity;
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        /// <summary>
        /// Boxes stay lined up with the world axes, so the object's rotation is ignored.
        /// </summary>
        internal Vector3 Min { get { return transform.position - Half; } }
        internal Vector3 Max { get { return transform.position + Half; } }
        Vector3 Half
        {
            get
            {
                Vector3 s = transform.localScale;
                return new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f;
            }
        }
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "NearObject" };
        int m_mask;
        public static implicit operator int(LayerMask m) { return m.m_mask; }
        public static implicit operator LayerMask(int mask) { return new LayerMask { m_mask = mask }; }
        public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
        public static int GetMask(params string[] layerNames) { return layerNames.Sum(n => 1 << NameToLayer(n)); }
    }

    public static class Physics
    {
        static HashSet<Tuple<BoxCollider, BoxCollider>> contacts = new HashSet<Tuple<BoxCollider, BoxCollider>>();

        static IEnumerable<BoxCollider> Boxes()
        {
            return Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider>()).Where(c => c.enabled);
        }

        // One fixed step: rigidbodies move, then contacts begun since the last step send their enter
        // messages to both objects, and lasting collisions send OnCollisionStay.
        internal static void Step()
        {
            foreach (Rigidbody rb in Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToArray())
                rb.transform.position += rb.velocity * Time.fixedDeltaTime;
            var boxes = Boxes().Select(c => new { c, min = c.Min, max = c.Max }).OrderBy(b => b.min.x).ToArray();
            var now = new HashSet<Tuple<BoxCollider, BoxCollider>>();
            for (int i = 0; i < boxes.Length; i++)
                for (int j = i + 1; j < boxes.Length && boxes[j].min.x < boxes[i].max.x; j++)
                    if (boxes[j].min.y < boxes[i].max.y && boxes[i].min.y < boxes[j].max.y
                        && boxes[j].min.z < boxes[i].max.z && boxes[i].min.z < boxes[j].max.z)
                    {
                        var pair = Tuple.Create(boxes[i].c, boxes[j].c);
                        now.Add(contacts.Contains(Tuple.Create(pair.Item2, pair.Item1)) ? Tuple.Create(pair.Item2, pair.Item1) : pair);
                    }
            var before = contacts;
            contacts = now;
            foreach (var pair in now)
            {
                BoxCollider a = pair.Item1, b = pair.Item2;
                if (a.isTrigger || b.isTrigger)
                {
                    if (!before.Contains(pair))
                    {
                        Send(a, "OnTriggerEnter", b);
                        Send(b, "OnTriggerEnter", a);
                    }
                    continue;
                }
                string message = before.Contains(pair) ? "OnCollisionStay" : "OnCollisionEnter";
                Send(a, message, new Collision { collider = b });
                Send(b, message, new Collision { collider = a });
            }
        }

        static void Send(Collider to, string message, object arg)
        {
            if (!to.destroyed && to.gameObject.activeInHierarchy)
                to.gameObject.SendMessage(message, arg);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float best = maxDistance;
            foreach (BoxCollider c in Boxes().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                Vector3 min = c.Min, max = c.Max;
                float near = 0f, far = float.MaxValue;
                bool inside = true, miss = false;
                float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
                float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
                for (int k = 0; k < 3; k++)
                {
                    inside &= o[k] > lo[k] && o[k] < hi[k];
                    if (d[k] == 0f)
                    {
                        miss |= o[k] < lo[k] || o[k] > hi[k];
                        continue;
                    }
                    float t1 = (lo[k] - o[k]) / d[k], t2 = (hi[k] - o[k]) / d[k];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                // A ray that starts inside a box does not hit it, as in Unity.
                if (!inside && !miss && near <= far && near <= best)
                {
                    best = near;
                    hitInfo = new RaycastHit { collider = c };
                }
            }
            return hitInfo.collider != null;
        }
    }
}
