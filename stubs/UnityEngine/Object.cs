// A stand-in of the Unity engine, not Unity: only the members that src/, the start and the tests call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        public static void Destroy(Object o)
        {
            // Only GameObjects can be destroyed here, and they go at once with their children;
            // Unity's Destroy also takes components and waits until the end of the frame.
            var g = (GameObject)o;
            g.transform.parent = null;
            Remove(g);
        }

        static void Remove(GameObject g)
        {
            g.destroyed = true;
            GameObject.scene.Remove(g);
            foreach (var c in g.components) c.destroyed = true;
            foreach (var t in g.transform.children) Remove(t.gameObject);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var g = Copy(original as GameObject, null);
            g.transform.position = position;
            g.transform.rotation = rotation;
            foreach (var c in g.GetComponentsInChildren<Component>()) c.Message("Awake");
            return g as T;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            // Clones keep the original's name, whereas Unity appends (Clone).
            var g = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            g.components = original.components.Select(c => (Component)c.MemberwiseClone()).ToList();
            g.components.ForEach(c => c.gameObject = g);
            g.transform = g.GetComponent<Transform>();
            g.transform.children = new List<Transform>();
            g.transform.p = parent;
            parent?.children.Add(g.transform);
            foreach (var t in original.transform.children) Copy(t.gameObject, g.transform);
            return g;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public Transform transform;
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            if (c is Transform t)
            {
                components.Remove(transform);
                transform = t;
            }
            components.Add(c);
            c.Message("Awake");
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>() =>
            components.OfType<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();

        public void SendMessage(string methodName, object value = null)
        {
            // A message that no component answers is skipped silently, whereas Unity by default
            // reports an error when no receiver is found.
            foreach (var c in components.ToArray()) c.Message(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name => gameObject.name;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

        // Unity's messages are found by name, private ones too.
        internal void Message(string methodName, object value = null)
        {
            var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Host.repeats.Add(new Host.Repeat { behaviour = this, method = methodName, due = Host.now + time, rate = repeatRate });
    }

    public class Transform : Component
    {
        internal Transform p;
        internal List<Transform> children = new List<Transform>();
        Vector3 euler;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // World position here is the parent's position plus the local position; Unity also
            // applies the parent's rotation and scale.
            get => p ? p.position + localPosition : localPosition;
            set => localPosition = p ? value - p.position : value;
        }

        public Transform parent
        {
            get => p;
            set
            {
                var world = position;
                p?.children.Remove(this);
                p = value;
                p?.children.Add(this);
                position = world;
            }
        }

        public Vector3 eulerAngles
        {
            get => euler;
            set => euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        public Quaternion rotation { get => new Quaternion { euler = euler }; set => eulerAngles = value.euler; }

        public Vector3 forward
        {
            get
            {
                float x = euler.x * MathF.PI / 180, y = euler.y * MathF.PI / 180;
                return new Vector3(MathF.Sin(y) * MathF.Cos(x), -MathF.Sin(x), MathF.Cos(y) * MathF.Cos(x));
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void Rotate(float x, float y, float z) => eulerAngles = euler + new Vector3(x, y, z);
        static float Wrap(float angle) => (angle % 360 + 360) % 360;
    }

    public class RectTransform : Transform
    {
    }
}
