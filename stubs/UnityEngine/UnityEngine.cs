// Stands in for the Unity engine, which is not here: only the members that the scripts in src/
// call, and what a host (example/, tests/) needs to build a scene and send it Start, Update and
// collisions. Nothing is drawn and no physics runs; a Rigidbody only keeps its velocity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Copies the original's whole GameObject, every component with its field values, into the
        /// scene at the given place; for a component, returns the copy's matching component.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var copy = new GameObject(source.name);
            copy.components.Clear();
            foreach (Component component in source.components) {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (original is GameObject)
                return copy as T;
            return copy.components[source.components.IndexOf(original as Component)] as T;
        }

        /// <summary>Takes a GameObject out of the scene; it gets no more messages.</summary>
        public static void Destroy(Object obj)
        {
            GameObject.live.Remove(obj as GameObject);
        }
    }

    public class GameObject : Object
    {
        /// <summary>The scene: every GameObject made and not destroyed, in the order made.</summary>
        public static readonly List<GameObject> live = new List<GameObject>();

        public string name;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            live.Add(this);
            AddComponent<Transform>();
        }

        public Transform transform => GetComponent<Transform>();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Calls the method of that name, public or not, on each MonoBehaviour of this object,
        /// with value as its argument where it takes one.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            if (!live.Contains(this))
                return;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray()) {
                MethodInfo method = behaviour.GetType().GetMethod(methodName,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 forward => rotation.Rotate(new Vector3(0f, 0f, 1f));
        public Vector3 up => rotation.Rotate(new Vector3(0f, 1f, 0f));
    }

    public enum ForceMode
    {
        Force,
        VelocityChange
    }

    public class Rigidbody : Component
    {
        /// <summary>The fixed physics step over which a Force acts.</summary>
        const float FixedDeltaTime = 0.02f;

        public float mass = 1f;
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            Vector3 change = mode == ForceMode.VelocityChange ? force : force * (FixedDeltaTime / mass);
            velocity = new Vector3(velocity.x + change.x, velocity.y + change.y, velocity.z + change.z);
        }
    }

    public class Collision
    {
        /// <summary>The other object of the two that touch.</summary>
        public readonly GameObject gameObject;

        public Collision(GameObject other)
        {
            gameObject = other;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

        /// <summary>Degrees about z, then x, then y.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return Times(About(0f, 1f, 0f, y), Times(About(1f, 0f, 0f, x), About(0f, 0f, 1f, z)));
        }

        static Quaternion About(float ax, float ay, float az, float degrees)
        {
            double half = degrees * Math.PI / 360.0;
            float s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }

        static Quaternion Times(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        internal Vector3 Rotate(Vector3 v)
        {
            Quaternion r = Times(Times(this, new Quaternion(v.x, v.y, v.z, 0f)), new Quaternion(-x, -y, -z, w));
            return new Vector3(r.x, r.y, r.z);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Time
    {
        /// <summary>Seconds since the last frame; the host sets it each frame.</summary>
        public static float deltaTime;
    }
}
