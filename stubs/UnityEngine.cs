// A plain stand-in of the Unity engine, the host of the scripts in src/: only the members that
// they and the example call, each doing its plain work. The engine itself is not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        /// <summary>
        /// Compares exactly, whereas Unity's == also counts nearly equal vectors as equal.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object other) { return other is Vector3 v && this == v; }
        public override int GetHashCode() { return (x, y, z).GetHashCode(); }
        public override string ToString() { return FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})"); }
    }

    public struct Quaternion
    {
        public static Quaternion identity;
    }

    /// <summary>
    /// Unity's KeyCode has many more keys and gives the arrow keys other numbers than 0 to 3.
    /// </summary>
    public enum KeyCode { LeftArrow, UpArrow, RightArrow, DownArrow }

    public static class Input
    {
        // The keys that went down this frame, set by whoever runs the frames.
        public static KeyCode[] keysDown = new KeyCode[0];

        public static bool GetKeyDown(KeyCode key) { return Array.IndexOf(keysDown, key) >= 0; }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard output, whereas Unity logs to its own console.
        /// </summary>
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public class Object
    {
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Copies only the tag, the position and a shallow clone of each component, whereas
            // Unity also clones the original's children.
            GameObject copy = new GameObject { tag = original.tag };
            copy.transform.position = position;
            foreach (Component component in original.components)
            {
                if (!(component is Transform))
                    copy.Attach((Component)component.MemberwiseClone());
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();

        /// <summary>
        /// Null until it is set, whereas Unity starts every object as Untagged.
        /// </summary>
        public string tag;
        public bool activeSelf = true;
        public Transform transform;

        public GameObject()
        {
            transform = AddComponent<Transform>();
        }

        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new() { return Attach(new T()); }

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T found)
                    return found;
            }
            return null;
        }

        // Calls the method of that name, private ones too, on each component in the order they
        // were added, as the engine calls Awake, Update and the rest.
        public void SendMessage(string methodName, object value = null)
        {
            // If no component has the method, nothing happens here, whereas Unity by default logs
            // an error.
            foreach (Component component in components)
            {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method != null)
                    method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        public T GetComponentInParent<T>() where T : Component
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return null;
        }
    }

    public class MonoBehaviour : Component { }

    public class Collider : Component { }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
    }

    public class Rigidbody : Component
    {
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
    }

    // Positions are world positions: moving a parent does not carry its children.
    public class Transform : Component, IEnumerable
    {
        List<Transform> children = new List<Transform>();

        public Vector3 position;
        public Transform parent;

        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent.children.Add(this);
        }

        public IEnumerator GetEnumerator() { return children.GetEnumerator(); }
    }
}
