// Stand-in for the Unity engine: the frame loop that the host drives, scenes, input, time, files and maths.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        static readonly HashSet<Component> started = new HashSet<Component>();

        // A fresh, empty world.
        public static void Reset()
        {
            objects.Clear();
            started.Clear();
            SceneManagement.SceneManager.pending = null;
            Input.pressed = false;
        }

        // One frame of dt seconds: a pending scene load, Start, Update, then the frame's destroys.
        public static void Frame(float dt)
        {
            string scene = SceneManagement.SceneManager.pending;
            if (scene != null)
            {
                SceneManagement.SceneManager.pending = null;
                foreach (var o in objects.Where(o => !o.kept).ToArray())
                    Remove(o);
                SceneManagement.SceneManager.scenes[scene]();
            }
            Time.deltaTime = dt;
            var behaviours = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
            foreach (var b in behaviours.Where(started.Add))
                Call(b, "Start");
            foreach (var b in behaviours)
                if (b.gameObject.activeSelf)
                    Call(b, "Update");
            foreach (var o in objects.ToArray())
                if ((o.destroyIn -= dt) <= 0f)
                    Remove(o);
            Input.pressed = false;
        }

        static void Remove(GameObject o)
        {
            objects.Remove(o);
            o.destroyed = true;
            foreach (var c in o.components)
                c.destroyed = true;
        }

        internal static void Call(object target, string methodName, params object[] args) =>
            target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Input
    {
        internal static bool pressed;
        public static Vector3 mousePosition;

        public static bool GetMouseButtonDown(int button) => pressed && button == 0;

        // The host presses the left button at a screen point for one frame.
        public static void Press(Vector3 screenPoint)
        {
            mousePosition = screenPoint;
            pressed = true;
        }
    }

    public static class Application
    {
        /// <summary>
        /// Settable here and set to the current directory; Unity's is read-only and points to a
        /// per-application folder.
        /// </summary>
        public static string persistentDataPath = Environment.CurrentDirectory;
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Public properties are written too, which Unity's JsonUtility skips.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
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

        public static Vector3 down => new Vector3(0f, -1f, 0f);
        internal float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1E-05f ? this * (1f / magnitude) : default;

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public static Quaternion identity => new Quaternion { w = 1f };

        // Rotation by z degrees around z, then x around x, then y around y, as Unity applies them.
        public static Quaternion Euler(float x, float y, float z)
        {
            float h = Mathf.Deg2Rad / 2f;
            float cx = MathF.Cos(x * h), sx = MathF.Sin(x * h), cy = MathF.Cos(y * h), sy = MathF.Sin(y * h), cz = MathF.Cos(z * h), sz = MathF.Sin(z * h);
            return new Quaternion
            {
                x = cy * sx * cz + sy * cx * sz,
                y = sy * cx * cz - cy * sx * sz,
                z = cy * cx * sz - sy * sx * cz,
                w = cy * cx * cz + sy * sx * sz
            };
        }
    }

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180f;
        public const float Rad2Deg = 180f / MathF.PI;

        public static float Atan2(float y, float x) => MathF.Atan2(y, x);
    }

    public static class Random
    {
        /// <summary>
        /// Never returns the maximum, as NextDouble stays below 1; Unity's float Range can return
        /// it.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)System.Random.Shared.NextDouble() * (maxInclusive - minInclusive);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static string pending;

        // What the host registers: the builder that creates each scene's objects.
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static void LoadScene(string sceneName) => pending = sceneName;
    }
}
