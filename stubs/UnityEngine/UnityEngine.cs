// A plain stand-in for the Unity engine, which loads the scripts in src/ and can't be had here. It holds
// only the members that src/, example/ and tests/ call, and is no part of the engine itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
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

        public static float Distance(Vector3 a, Vector3 b)
        {
            float dx = a.x - b.x;
            float dy = a.y - b.y;
            float dz = a.z - b.z;
            return MathF.Sqrt(dx * dx + dy * dy + dz * dz);
        }
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public static class Screen
    {
        /// <summary>The screen's height in pixels; the host sets it.</summary>
        public static int height;
    }

    public static class Random
    {
        public static float Range(float min, float max)
        {
            return min + (max - min) * System.Random.Shared.NextSingle();
        }
    }

    public class Mesh
    {
        public string name;
    }

    public class GameObject
    {
        private static readonly List<GameObject> all = new List<GameObject>();
        private readonly List<Component> components = new List<Component>();

        public string name;

        public GameObject(string name)
        {
            this.name = name;
            this.transform = this.AddComponent<Transform>();
            all.Add(this);
        }

        public Transform transform { get; }

        /// <summary>The first object made with this name, or null.</summary>
        public static GameObject Find(string name)
        {
            return all.Find(o => o.name == name);
        }

        public T GetComponent<T>()
        {
            return this.components.OfType<T>().FirstOrDefault();
        }

        /// <summary>Adds a new component and, as the engine does, calls its Awake at once.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            this.components.Add(component);
            typeof(T).GetMethod("Awake", MonoBehaviour.ByName)?.Invoke(component, null);
            return component;
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => this.gameObject.transform;

        public T GetComponent<T>()
        {
            return this.gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> children = new List<Transform>();

        public Vector3 position;

        public int childCount => this.children.Count;

        public void SetParent(Transform parent)
        {
            parent.children.Add(this);
        }

        public IEnumerator GetEnumerator()
        {
            return this.children.GetEnumerator();
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Bounds bounds;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Camera : Component
    {
        public static Camera main;
    }

    public class MonoBehaviour : Component
    {
        internal const BindingFlags ByName = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private static readonly List<Invocation> scheduled = new List<Invocation>();
        private static float now;

        /// <summary>Calls the method when time seconds have passed on the clock, then every repeatRate seconds.</summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            scheduled.Add(new Invocation { behaviour = this, methodName = methodName, due = now + time, repeatRate = repeatRate });
        }

        /// <summary>
        /// Plays the engine's frame loop: advances the clock by seconds and runs every call that falls
        /// due by then, earliest first.
        /// </summary>
        public static void AdvanceClock(float seconds)
        {
            float end = now + seconds;
            Invocation next;
            while ((next = scheduled.Where(i => i.due <= end).OrderBy(i => i.due).FirstOrDefault()) != null)
            {
                now = next.due;
                next.due += next.repeatRate;
                next.behaviour.GetType().GetMethod(next.methodName, ByName).Invoke(next.behaviour, null);
            }

            now = end;
        }

        private class Invocation
        {
            public MonoBehaviour behaviour;
            public string methodName;
            public float due;
            public float repeatRate;
        }
    }
}
