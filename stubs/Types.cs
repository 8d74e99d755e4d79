// Stand-in for the rest of the Unity engine that src/ and host/ call: maths, time, saved values,
// the application, sound, colliders and the Java bridge. Sounds, addresses and logs are printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 up => new Vector3(0, 1, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        /// <summary>Turns z degrees about z, then x about x, then y about y, as Unity does.</summary>
        public static Quaternion Euler(float x, float y, float z) => Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1);

        static Quaternion Axis(float degrees, float ax, float ay, float az)
        {
            double half = degrees * Math.PI / 360;
            float s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }

        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
            return new Vector3(r.x, r.y, r.z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color red => new Color(1, 0, 0);
        public static Color green => new Color(0, 1, 0);
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
        public static float Round(float f) => (float)Math.Round(f);
    }

    public static class Time
    {
        public static float timeScale = 1f;
        /// <summary>The host's fixed frame step, in seconds of unscaled time.</summary>
        public static float fixedDeltaTime = 0.02f;
        /// <summary>
        /// deltaTime is the same every frame here, fixedDeltaTime times timeScale, while Unity
        /// measures the real frame time.
        /// </summary>
        public static float deltaTime => fixedDeltaTime * timeScale;
        public static int frameCount;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("error: " + message);
    }

    /// <summary>Saved values, kept in the file PLAYERPREFS_FILE names (else PlayerPrefs.txt beside the program).</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedPath;

        static Dictionary<string, string> Values
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
                if (path == loadedPath) return values;
                loadedPath = path;
                values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue("int " + key, out string v) ? int.Parse(v) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue("string " + key, out string v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Set("int " + key, value.ToString());
        public static void SetString(string key, string value) => Set("string " + key, value);

        static void Set(string key, string value)
        {
            Values[key] = value;
            // Each set rewrites the whole file at once; Unity keeps changes in memory until
            // PlayerPrefs.Save or quit.
            File.WriteAllLines(loadedPath, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>The device's network; the host switches it.</summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static event Action quitting;

        internal static bool online => internetReachability != NetworkReachability.NotReachable;

        public static void OpenURL(string url) => Console.WriteLine("open: " + url);
        /// <summary>
        /// Quit only raises quitting and returns here; in a Unity player it also ends the
        /// application.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play() => Console.WriteLine("sound: " + (clip?.name ?? name));
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Does nothing here; Unity's Animator switches to the given state.
        /// </summary>
        public void Play(int stateNameHash) { }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D { }

    public class Rigidbody2D : Component
    {
        /// <summary>No physics here: nothing moves.</summary>
        public void AddForceAtPosition(Vector2 force, Vector2 position) { }
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    /// <summary>A contact with another object, as the host's Engine.Touch makes it.</summary>
    public class Collision2D
    {
        public GameObject gameObject;
        public ContactPoint2D[] contacts;

        internal Collision2D(GameObject other)
        {
            gameObject = other;
            // One contact at the other object's position here, while Unity reports the points
            // where the colliders meet.
            contacts = new[] { new ContactPoint2D { point = other.transform.position } };
        }
    }

    public enum KeyCode { F }

    /// <summary>No JVM here: calls go by Java method name to a .NET object that plays the Java object.</summary>
    public class AndroidJavaObject
    {
        readonly object peer;

        public AndroidJavaObject(object peer) { this.peer = peer; }

        public void Call(string methodName, params object[] args) => Call<object>(methodName, args);
        public T Call<T>(string methodName, params object[] args) => (T)peer.GetType().GetMethod(methodName).Invoke(peer, args);
    }
}
