// Stand-in of the engine's (Unity's) objects, components and transforms, for running these scripts
// off the engine: only the members that the scripts, the example and the tests call.
using Sirenix.Serialization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// There is no == overload here, so a destroyed object does not compare equal to null, as it
    /// does in Unity.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static GameObject Instantiate(GameObject original) => Engine.Wake(Clone(original));

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Clone(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return Engine.Wake(copy);
        }

        /// <summary>Removes the object and its children at the end of the frame.</summary>
        public static void Destroy(GameObject obj) => Engine.destroying.Add(obj);

        public static T FindObjectOfType<T>() where T : Component => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Component => Engine.Live<T>().ToArray();

        /// <summary>
        /// Copies the hierarchy. Public and Odin-serialized fields are copied and private ones start
        /// fresh; a reference into the hierarchy points at the copy, plain objects are copied too.
        /// </summary>
        static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(original, map);
            foreach (var pair in map.Where(p => p.Key is Component).ToList())
            {
                CopyFields(pair.Key, pair.Value, map);
            }
            return copy;
        }

        static GameObject CloneTree(GameObject original, Dictionary<object, object> map)
        {
            // The copy keeps the original's name, whereas Unity adds "(Clone)" to it.
            var copy = new GameObject(original.name) { active = original.active };
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var c in original.components.Where(c => c is not Transform))
            {
                map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
            }
            foreach (var child in original.transform.children)
            {
                CloneTree(child.gameObject, map).transform.parent = copy.transform;
            }
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute))) || f.IsDefined(typeof(OdinSerializeAttribute)))
                    {
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
                    }
                }
            }
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            if (map.TryGetValue(value, out object copy)) return copy;
            // An engine object outside the copied hierarchy (an asset or another scene object) is kept.
            if (value is Object) return value;
            if (value is Array array)
            {
                var a = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                map[value] = a;
                for (int i = 0; i < a.Length; i++) a.SetValue(CopyValue(array.GetValue(i), map), i);
                return a;
            }
            copy = map[value] = Activator.CreateInstance(value.GetType(), true);
            if (value is IList list)
            {
                foreach (object item in list) ((IList)copy).Add(CopyValue(item, map));
            }
            else
            {
                CopyFields(value, copy, map);
            }
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        /// <summary>Set on a prefab's root: its hierarchy never runs and physics never finds it.</summary>
        internal bool asset;
        public Transform transform { get; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            Engine.components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = (T)Attach(new T());
            Engine.Wake(this);
            return c;
        }

        public T GetComponent<T>() => TryGetComponent(out T c) ? c : default;

        public bool TryGetComponent<T>(out T component)
        {
            component = components.OfType<T>().FirstOrDefault();
            return component != null;
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// No OnEnable or OnDisable is sent, though Unity sends them; turning an object on only
        /// wakes scripts that are not yet awake.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (value) Engine.Wake(this);
        }

        internal bool InScene => !destroyed && (transform.parent == null ? !asset : transform.parent.gameObject.InScene);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool TryGetComponent<T>(out T component) => gameObject.TryGetComponent(out component);
    }

    public class MonoBehaviour : Component
    {
        internal bool awake, started;
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation;
        public Vector3 localScale = Vector3.one;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        /// <summary>Setting it keeps the world position and rotation.</summary>
        public Transform parent
        {
            get => parentTransform;
            // World scale is not kept: localScale stays as it was, whereas Unity adjusts it to
            // keep the world scale.
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
            set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Euler(0, 0, value.angle - parentTransform.rotation.angle);
        }

        public Vector3 up
        {
            get => rotation * Vector3.up;
            set => rotation = Quaternion.Euler(0, 0, -MathF.Atan2(value.x, value.y) * 180 / MathF.PI);
        }

        public void Rotate(Vector3 eulers) => localRotation *= Quaternion.Euler(eulers);

        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = localPosition + localRotation * new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
            return parentTransform == null ? local : parentTransform.TransformPoint(local);
        }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parentTransform != null) p = parentTransform.InverseTransformPoint(p);
            Vector3 d = Quaternion.Euler(0, 0, -localRotation.angle) * (p - localPosition);
            return new Vector3(d.x / localScale.x, d.y / localScale.y, d.z / localScale.z);
        }

        /// <summary>The larger of the x and y scales down to here, for collider sizes.</summary>
        internal float Scale2D => Math.Max(Math.Abs(localScale.x), Math.Abs(localScale.y)) * (parentTransform?.Scale2D ?? 1);
    }

    /// <summary>
    /// This is a separate component next to the object's Transform, unlike Unity's RectTransform,
    /// which is a Transform and replaces it; sizeDelta is only stored.
    /// </summary>
    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
    }

    public class HideInInspector : Attribute { }
}
