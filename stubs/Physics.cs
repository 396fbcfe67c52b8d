// Stand-in of the engine's (Unity's) 2D physics queries, for running these scripts off the engine:
// the active colliders of the scene, in world space.
using System;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider2D : Component
    {
        internal abstract bool Overlaps(Vector2 point, float radius);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override bool Overlaps(Vector2 point, float r) => ((Vector2)transform.position - point).magnitude <= radius * transform.Scale2D + r;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override bool Overlaps(Vector2 point, float r)
        {
            Vector3 p = transform.InverseTransformPoint(point);
            var nearest = new Vector3(Mathf.Clamp(p.x, -size.x / 2, size.x / 2), Mathf.Clamp(p.y, -size.y / 2, size.y / 2));
            return ((Vector2)transform.TransformPoint(nearest) - point).magnitude <= r;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) => Engine.Live<Collider2D>().Where(c => c.Overlaps(point, radius)).ToArray();

        /// <summary>Only the ray of zero length that the scripts cast: every collider at the point.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction)
        {
            if (direction.magnitude > 0) throw new NotSupportedException("the stand-in casts only rays of zero length");
            return OverlapCircleAll(origin, 0).Select(c => new RaycastHit2D { collider = c }).ToArray();
        }
    }
}
