// Stand-in for the Unity engine (UnityEngine): only the members BeastBreaker's scripts call.
// The host's part (example/, tests/) builds the scene, wires the fields and sends Awake, OnEnable and Update.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        bool destroyed;

        /// <summary>
        /// This marks the object, and a GameObject's components, destroyed at once, so they compare
        /// equal to null immediately; Unity destroys them after the current frame's Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                foreach (var component in go.components)
                {
                    component.destroyed = true;
                }
            }
        }

        // Clones a one-object prefab; fields that point at the original's components point at the clone's own.
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name);
            copy.components.Clear();
            var clones = new Dictionary<object, object>();
            foreach (var component in original.components)
            {
                clones[component] = copy.Add((Component)component.MemberwiseClone());
            }
            foreach (var clone in copy.components)
            {
                for (var type = clone.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var value = field.GetValue(clone);
                        if (value != null && clones.TryGetValue(value, out var mapped)) field.SetValue(clone, mapped);
                    }
                }
            }
            copy.transform.parent = parent;
            copy.SetActive(original.activeSelf);
            return copy;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return this == other as Object;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public bool activeSelf { get; private set; } = true;
        public Transform transform { get { return GetComponent<Transform>(); } }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            AddComponent<Transform>();
        }

        /// <summary>
        /// This only flips the flag: unlike Unity, it runs no OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        // Adding a RectTransform replaces the Transform, as on a UI object.
        public T AddComponent<T>() where T : Component, new()
        {
            // Unity runs Awake and OnEnable as a component is added; here nothing runs, so hosts
            // send those messages themselves.
            return (T)Add(new T());
        }

        internal Component Add(Component component)
        {
            if (component is Transform) components.Remove(transform);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // Calls the method of that name, private or public, on each of the object's behaviours.
        public void SendMessage(string methodName)
        {
            // A name that no component has is skipped silently; Unity by default logs an error
            // when nothing receives the message.
            var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DoNotWrapExceptions;
            foreach (var component in components.ToArray())
            {
                component.GetType().GetMethod(methodName, flags, null, Type.EmptyTypes, null)?.Invoke(component, null);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    // Position only: no rotation or scale.
    public class Transform : Component
    {
        public Vector3 position;
        public Transform parent;

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            return point - position;
        }
    }

    public class RectTransform : Transform
    {
        public Rect rect;
        public Vector2 anchoredPosition;
    }

    public struct Rect
    {
        public float width;
        public float height;
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 right { get { return new Vector2(1, 0); } }
        public static Vector2 up { get { return new Vector2(0, 1); } }

        public static Vector2 operator *(Vector2 v, float d) { return new Vector2(v.x * d, v.y * d); }
        public static Vector2 operator -(Vector2 v) { return new Vector2(-v.x, -v.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

        public override string ToString() { return string.Format("({0}, {1})", x, y); }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public RenderTexture targetTexture;
    }

    public class RenderTexture : Object
    {
        public readonly int width;
        public readonly int height;
        public readonly int depth;

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
        }

        // No GPU memory to free here.
        public void Release()
        {
        }
    }

    public class MaterialPropertyBlock
    {
        readonly Dictionary<string, RenderTexture> textures = new Dictionary<string, RenderTexture>();

        public void SetTexture(string name, RenderTexture value)
        {
            textures[name] = value;
        }

        public RenderTexture GetTexture(string name)
        {
            return textures.TryGetValue(name, out var value) ? value : null;
        }
    }

    public class Renderer : Component
    {
        public MaterialPropertyBlock propertyBlock { get; private set; }

        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            propertyBlock = properties;
        }
    }

    public class Sprite : Object
    {
    }

    public static class Screen
    {
        /// <summary>
        /// These are settable here so hosts choose the size; Unity's Screen.width and height are
        /// read-only and report the current window.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class Mathf
    {
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
    }

    public static class Debug
    {
        public static void LogError(object message)
        {
            // This goes to standard error, where tests can capture it; Unity's LogError goes to
            // its console and log instead.
            Console.Error.WriteLine(message);
        }
    }

    public static class Input
    {
        static bool buttonDown;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButtonDown(int button)
        {
            return buttonDown && button == 0;
        }

        // The host's part: holds the left button down at a screen position for the one frame it runs.
        public static void PressFor(Vector3 position, Action frame)
        {
            mousePosition = position;
            buttonDown = true;
            try
            {
                frame();
            }
            finally
            {
                buttonDown = false;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored: unlike Unity, AddComponent adds no required component.
        /// </summary>
        public RequireComponent(Type type)
        {
        }
    }
}
