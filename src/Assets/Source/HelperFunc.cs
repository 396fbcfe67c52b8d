/*
 * Extension helpers that recursively collect components below a transform, give a length-capped
 * direction between points, convert between 2D and 3D vectors and make random opaque colors.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Source
{
    public static class HelperFunc
    {
        public static List<T> GetChildrenComponents<T>(this Transform tran)
        {
            List<T> components = new List<T>();

            for (int i = 0; i < tran.childCount; i++)
            {
                Transform child = tran.GetChild(i);
                T childComponent;

                if (child.TryGetComponent<T>(out childComponent))
                {
                    components.Add(childComponent);
                }

                // Recursing after each child gives depth-first order, and the root transform
                // itself is never checked.
                components.AddRange(GetChildrenComponents<T>(child));
            }

            return components;
        }

        public static Vector3 DirVec(this Vector3 from, Vector3 to)
        {
            // The step of 1 caps length: (0,0,0) to (3,4,0) gives (0.6,0.8,0).
            return Vector3.MoveTowards(from, to, 1) - from;
        }

        public static Vector2 XY(this Vector3 vec)
        {
            // The implicit conversion drops z.
            return vec;
        }

        public static Vector3 XYZ(this Vector2 vec)
        {
            // z becomes 0.
            return vec;
        }

        public static Color RandomColor()
        {
            return new Color(Random.value, Random.value, Random.value);
        }
    }
}
