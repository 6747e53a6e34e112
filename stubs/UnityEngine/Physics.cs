// Stand-in for UnityEngine's physics queries and camera (the Unity engine cannot run here): rays are
// tested against the boxes of enabled colliders on active objects, nearest hit first.
using System.Linq;

namespace UnityEngine
{
    /// <summary>A box: center and size in the object's local space.</summary>
    public class Collider : Component
    {
        public bool enabled = true;

        public Vector3 center;

        public Vector3 size = Vector3.one;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }

        public float distance { get; internal set; }

        public Vector3 point { get; internal set; }

        public Transform transform
        {
            get { return collider == null ? null : collider.transform; }
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            float nearest = maxDistance;
            foreach (Collider collider in Object.FindObjectsOfType<Collider>().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
            {
                if (collider.enabled && HitBox(collider, ray, out float distance) && distance <= nearest)
                {
                    nearest = distance;
                    hitInfo = new RaycastHit { collider = collider, distance = distance, point = ray.origin + ray.direction * distance };
                }
            }
            return hitInfo.collider != null;
        }

        /// <summary>Slab test in the collider's local space; the ray's parameter stays a world distance. A ray that starts inside misses, as in Unity.</summary>
        private static bool HitBox(Collider collider, Ray ray, out float distance)
        {
            Vector3 origin = collider.transform.InverseTransformPoint(ray.origin) - collider.center;
            Vector3 direction = collider.transform.InverseTransformPoint(ray.origin + ray.direction) - collider.center - origin;
            float near = 0f, far = float.MaxValue;
            float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z }, half = { collider.size.x / 2f, collider.size.y / 2f, collider.size.z / 2f };
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(d[i]) < 1E-08f)
                {
                    if (Mathf.Abs(o[i]) > half[i])
                    {
                        distance = 0f;
                        return false;
                    }
                    continue;
                }
                float t1 = (-half[i] - o[i]) / d[i], t2 = (half[i] - o[i]) / d[i];
                near = System.Math.Max(near, System.Math.Min(t1, t2));
                far = System.Math.Min(far, System.Math.Max(t1, t2));
            }
            distance = near;
            return near > 0f && near <= far;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera on an active object.</summary>
        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled); }
        }
    }
}
