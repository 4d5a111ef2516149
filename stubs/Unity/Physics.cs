// Stand-in for UnityEngine's colliders, Physics and Physics2D: raycasts report the host's pointer target; box triggers overlap.
using System.Collections.Generic;
using UnityEngine.Headless;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }
    public abstract class Collider2D : Behaviour { public bool isTrigger { get; set; } }
    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset { get; set; }
        public Vector2 size { get; set; } = new Vector2(1, 1);
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }
    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public class Physics
    {
        internal static readonly HashSet<KeyValuePair<BoxCollider, BoxCollider>> overlaps = new HashSet<KeyValuePair<BoxCollider, BoxCollider>>();

        // The host names what is under the pointer (Player.PointerTarget); it is hit when it has an enabled collider on the mask.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            GameObject t = Player.PointerTarget;
            Collider c;
            if (t == null || !t.activeInHierarchy || (layerMask & (1 << t.layer)) == 0 || !t.TryGetComponent(out c) || !c.enabled) return false;
            // The ray and maxDistance are never read here, and point is the target's position
            // rather than where a ray meets the collider's surface, as it would be in Unity.
            hitInfo = new RaycastHit { collider = c, point = t.transform.position };
            return true;
        }

        // Each frame: a pair of boxes, one a trigger, that starts to overlap (axis-aligned, lossy scale) gets OnTriggerEnter both ways.
        internal static void Overlaps(List<BoxCollider> boxes)
        {
            var current = new HashSet<KeyValuePair<BoxCollider, BoxCollider>>();
            boxes = boxes.FindAll(b => b.enabled);
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    if ((a.isTrigger || b.isTrigger) && a.go != b.go && Touch(a, b)) current.Add(new KeyValuePair<BoxCollider, BoxCollider>(a, b));
                }
            // Only OnTriggerEnter is sent in this stub; Unity also sends OnTriggerStay and
            // OnTriggerExit and needs a Rigidbody on one of the pair, which this code never
            // checks.
            foreach (KeyValuePair<BoxCollider, BoxCollider> p in current)
            {
                if (overlaps.Contains(p)) continue;
                foreach (MonoBehaviour m in p.Key.GetComponents<MonoBehaviour>()) Player.Send(m, "OnTriggerEnter", p.Value);
                foreach (MonoBehaviour m in p.Value.GetComponents<MonoBehaviour>()) Player.Send(m, "OnTriggerEnter", p.Key);
            }
            overlaps.Clear();
            overlaps.UnionWith(current);
        }

        static bool Touch(BoxCollider a, BoxCollider b)
        {
            Vector3 sa = a.transform.lossyScale, sb = b.transform.lossyScale;
            Vector3 ca = a.transform.position + Vector3.Scale(a.center, sa), cb = b.transform.position + Vector3.Scale(b.center, sb);
            Vector3 ha = Vector3.Scale(a.size, sa) * 0.5f, hb = Vector3.Scale(b.size, sb) * 0.5f;
            return Near(ca.x - cb.x, ha.x + hb.x) && Near(ca.y - cb.y, ha.y + hb.y) && Near(ca.z - cb.z, ha.z + hb.z);
        }
        static bool Near(float d, float reach) { return System.Math.Abs(d) <= System.Math.Abs(reach); }
    }

    public class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            GameObject t = Player.PointerTarget;
            Collider2D c;
            if (t == null || !t.activeInHierarchy || !t.TryGetComponent(out c) || !c.enabled) return default(RaycastHit2D);
            return new RaycastHit2D { collider = c, point = t.transform.position };
        }
    }
}
