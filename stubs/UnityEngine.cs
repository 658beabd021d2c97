// A plain stand-in for Unity's engine (namespace UnityEngine), which cannot run here.
// It holds only the members that src/ and example/ call, plus Engine, the host's call that runs one frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeFieldAttribute : Attribute { }

    public class Object
    {
        public string name;
        internal static readonly List<GameObject> destroyed = new List<GameObject>();

        // As in Unity, the object goes when the frame ends.
        public static void Destroy(Object obj)
        {
            // Only game objects are queued here, and a component passed in is ignored, unlike
            // Unity, which removes that component.
            if (obj is GameObject gameObject)
                destroyed.Add(gameObject);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            // The clone gets only the original's name and tag, with no components or children
            // copied, unlike Unity's Instantiate, which copies both; a null parent throws here,
            // while Unity accepts it.
            var clone = new GameObject(original.name + "(Clone)") { tag = original.tag };
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.transform.parent = parent;
            parent.children.Add(clone.transform);
            return clone;
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            live.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>() =>
            components.OfType<T>().Concat(transform.children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>())).ToArray();

        public static GameObject FindGameObjectWithTag(string tag) => live.Find(gameObject => gameObject.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        internal Transform parent;
        /// <summary>
        /// Setting a position here moves no children, unlike Unity, where children follow their
        /// parent.
        /// </summary>
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
    }

    public class Material : Object { }

    public class MeshRenderer : Component
    {
        public Material material { get; set; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", x, y, z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static Quaternion identity => new Quaternion { w = 1 };

        // Degrees, in Unity's order (z, then x, then y), each in [0, 360).
        public Vector3 eulerAngles => new Vector3(
            Degrees(MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
            Degrees(MathF.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y))),
            Degrees(MathF.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));

        static float Degrees(float radians) => (radians / Mathf.Deg2Rad + 360) % 360;

        public void SetFromToRotation(Vector3 fromDirection, Vector3 toDirection)
        {
            Vector3 a = fromDirection, b = toDirection;
            float lengths = MathF.Sqrt((a.x * a.x + a.y * a.y + a.z * a.z) * (b.x * b.x + b.y * b.y + b.z * b.z));
            x = a.y * b.z - a.z * b.y;
            y = a.z * b.x - a.x * b.z;
            z = a.x * b.y - a.y * b.x;
            w = lengths + a.x * b.x + a.y * b.y + a.z * b.z;
            float norm = MathF.Sqrt(x * x + y * y + z * z + w * w);
            if (norm == 0) { this = identity; return; }
            x /= norm; y /= norm; z /= norm; w /= norm;
        }
    }

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180;
        public static int FloorToInt(float f) => (int)MathF.Floor(f);
        public static float Cos(float f) => MathF.Cos(f);
        public static float Sin(float f) => MathF.Sin(f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Input
    {
        internal static ICollection<string> keys = new HashSet<string>();
        internal static IDictionary<string, float> axes = new Dictionary<string, float>();
        public static bool GetKeyDown(string name) => keys.Contains(name);
        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
    }

    // The host's side of the engine: what Unity's player loop and scene loading do.
    public static class Engine
    {
        // Runs one frame with these keys pressed and these axis values.
        public static void Frame(ICollection<string> keys, IDictionary<string, float> axes)
        {
            Input.keys = keys;
            Input.axes = axes;
            var behaviours = GameObject.live.SelectMany(gameObject => gameObject.components.OfType<MonoBehaviour>()).ToList();
            // Awake runs here at the start of the next frame, not when the object is created as in
            // Unity, and Start is never called.
            foreach (var behaviour in behaviours.Where(behaviour => !behaviour.awoken))
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            foreach (var behaviour in behaviours)
                Call(behaviour, "Update");
            foreach (var gameObject in Object.destroyed)
            {
                gameObject.transform.parent?.children.Remove(gameObject.transform);
                Remove(gameObject);
            }
            Object.destroyed.Clear();
        }

        // Unloads every object, as loading a new scene does.
        public static void Unload()
        {
            GameObject.live.Clear();
            Object.destroyed.Clear();
        }

        static void Remove(GameObject gameObject)
        {
            GameObject.live.Remove(gameObject);
            foreach (var child in gameObject.transform.children)
                Remove(child.gameObject);
        }

        static void Call(MonoBehaviour behaviour, string method) =>
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
    }
}
