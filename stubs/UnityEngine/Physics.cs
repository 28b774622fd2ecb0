// Stand-in for the Unity engine's physics: boxes on world axes, rays, rigidbodies and collisions
// (found by Engine.Step after Update). Not Unity's code and no physics engine: nothing falls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    /// <summary>A box of the given center (from the object's place) and size, on world axes.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = new Vector3(1, 1, 1);

        Vector3 Min => transform.position + center - size * 0.5f;
        Vector3 Max => transform.position + center + size * 0.5f;

        internal bool Overlaps(BoxCollider other) =>
            Min.x <= other.Max.x && other.Min.x <= Max.x && Min.y <= other.Max.y &&
            other.Min.y <= Max.y && Min.z <= other.Max.z && other.Min.z <= Max.z;

        /// <summary>Where a ray from outside first enters the box; a ray that starts inside meets nothing.</summary>
        internal bool Meets(Vector3 origin, Vector3 direction, out float distance)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            var (o, d, min, max) = (origin.N, direction.N, Min.N, Max.N);
            for (int axis = 0; axis < 3; axis++)
            {
                if (Math.Abs(d[axis]) < 1e-9f)
                {
                    if (o[axis] < min[axis] || o[axis] > max[axis]) near = float.PositiveInfinity;
                    continue;
                }
                float t1 = (min[axis] - o[axis]) / d[axis], t2 = (max[axis] - o[axis]) / d[axis];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            return near >= 0 && near <= far;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public RigidbodyConstraints constraints;
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        FreezePosition = 14,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
    }

    public class Collision
    {
        internal Collision(Collider other) => collider = other;

        public Collider collider { get; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
    }

    public static class Physics
    {
        /// <summary>The nearest box that the ray meets within maxDistance, with no length limit by default.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = default;
            var d = Vector3.From(System.Numerics.Vector3.Normalize(direction.N));
            float best = float.PositiveInfinity;
            foreach (var box in Boxes())
                if (box.Meets(origin, d, out var distance) && distance < best && distance <= maxDistance)
                {
                    best = distance;
                    hitInfo = new RaycastHit { collider = box, point = origin + d * distance };
                }
            return hitInfo.collider != null;
        }

        internal static List<BoxCollider> Boxes() =>
            Engine.Live().SelectMany(g => g.components.OfType<BoxCollider>()).Where(b => b.enabled).ToList();
    }
}
