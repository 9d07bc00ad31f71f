// Stand-in for Unity's math types, Time, Random, Application, PlayerPrefs, Input, and the
// components that the scripts use (Camera, Animator, audio, CharacterController, NavMeshAgent),
// with a sphere raycast. Nothing is drawn or heard: a played sound is printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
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

        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => (float)Math.Sqrt(Dot(this, this));
        public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : this;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        /// <summary>
        /// Turns forward (0, 0, 1) to the direction, keeping up as up: a yaw after a pitch.
        /// </summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            var f = forward.normalized;
            return Axis(new Vector3(0, 1, 0), Math.Atan2(f.x, f.z)) * Axis(new Vector3(1, 0, 0), -Math.Asin(f.y));
        }

        private static Quaternion Axis(Vector3 axis, double angle)
        {
            var v = axis * (float)Math.Sin(angle / 2);
            return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(angle / 2));
        }

        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            var t = Vector3.Cross(u, v) * 2;
            return v + t * q.w + Vector3.Cross(u, t);
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Random
    {
        private static readonly System.Random Source = new System.Random();

        public static int Range(int min, int max) => Source.Next(min, max);

        public static float Range(float min, float max) => min + (float)Source.NextDouble() * (max - min);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum SystemLanguage
    {
        English,
        Russian
    }

    public static class Application
    {
        /// <summary>
        /// This is fixed at false; Unity reports true when running in the editor.
        /// </summary>
        public static bool isEditor => false;

        /// <summary>
        /// Only English or Russian, taken from the LANG environment variable; Unity reports the
        /// device language from a far longer list.
        /// </summary>
        public static SystemLanguage systemLanguage =>
            (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ru") ? SystemLanguage.Russian : SystemLanguage.English;

        /// <summary>
        /// The address is printed instead of being opened.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("address opened: " + url);
        }
    }

    /// <summary>
    /// Kept in memory; Save writes them to the file at Path, which is read back when Path is set.
    /// </summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live in memory and reach disk only through Save to Path; Unity keeps them in the
        /// platform's own store.
        /// </summary>
        private static readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        private static string _path;

        public static string Path
        {
            get => _path;
            set
            {
                _path = value;
                Values.Clear();
                if (!File.Exists(value))
                    return;
                foreach (var parts in File.ReadAllLines(value).Select(l => l.Split('\t', 3)))
                    Values[parts[1]] = parts[0] == "i" ? int.Parse(parts[2]) : parts[0] == "f" ? float.Parse(parts[2], CultureInfo.InvariantCulture) : (object)parts[2];
            }
        }

        private static T Get<T>(string key, T defaultValue) => Values.TryGetValue(key, out var v) && v is T t ? t : defaultValue;

        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static void SetString(string key, string value) => Values[key] = value;
        public static void DeleteAll() => Values.Clear();

        public static void Save()
        {
            if (_path != null)
                File.WriteAllLines(_path, Values.Select(v => (v.Value is int ? "i" : v.Value is float ? "f" : "s") + "\t" + v.Key + "\t" +
                    Convert.ToString(v.Value, CultureInfo.InvariantCulture)));
        }
    }

    /// <summary>
    /// touchCount is set by the host here, while Unity's is read-only and comes from the device.
    /// </summary>
    public static class Input
    {
        /// <summary>
        /// Set by the host for the frame of a tap.
        /// </summary>
        public static int touchCount { get; set; }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Takes the first active, enabled camera, whereas Unity picks one tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.isActiveAndEnabled);
    }

    public class Animator : Behaviour
    {
        public string LastTrigger { get; private set; }

        /// <summary>
        /// Only the name is recorded; no state machine runs, unlike Unity's Animator.
        /// </summary>
        public void SetTrigger(string name)
        {
            LastTrigger = name;
        }
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioSource : Behaviour
    {
        private bool _paused;

        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            _paused = false;
            // Nothing is heard; the clip name is printed.
            Console.WriteLine("music: " + clip?.name);
        }

        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("sound: " + clip?.name);
        }

        public void Pause()
        {
            _paused = isPlaying;
            isPlaying = false;
        }

        public void UnPause()
        {
            isPlaying |= _paused;
            _paused = false;
        }
    }

    /// <summary>
    /// A sphere of its radius at its position, for Physics.Raycast.
    /// </summary>
    public class CharacterController : Behaviour
    {
        /// <summary>
        /// Raycasts treat this as a sphere, while Unity's CharacterController is a capsule with a
        /// height.
        /// </summary>
        public float radius = 0.5f;
    }

    /// <summary>
    /// Walks straight toward its destination at its speed, facing it, until within the stopping
    /// distance or stopped.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        private Vector3? _destination;
        private bool _stopped;

        public bool SetDestination(Vector3 target)
        {
            _destination = target;
            return true;
        }

        public void Stop()
        {
            _stopped = true;
        }

        /// <summary>
        /// Moves in a straight line with no navmesh or obstacle avoidance, unlike Unity's agent,
        /// which follows a computed path.
        /// </summary>
        internal void Step(float deltaTime)
        {
            if (_stopped || _destination == null || !isActiveAndEnabled)
                return;
            var way = _destination.Value - transform.position;
            float distance = way.magnitude;
            if (distance <= stoppingDistance)
                return;
            transform.rotation = Quaternion.LookRotation(way);
            transform.position += way.normalized * Math.Min(speed * deltaTime, distance - stoppingDistance);
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest enabled CharacterController along the ray within maxDistance; a ray that
        /// starts inside one passes through it.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            var dir = direction.normalized;
            // Only CharacterControllers can be hit here; Unity's Raycast hits any collider.
            foreach (var c in Engine.Live<CharacterController>().Where(c => c.isActiveAndEnabled))
            {
                var toCenter = c.transform.position - origin;
                float along = Vector3.Dot(toCenter, dir);
                float aside = Vector3.Dot(toCenter, toCenter) - along * along;
                if (toCenter.magnitude <= c.radius || along < 0 || aside > c.radius * c.radius)
                    continue;
                float distance = along - (float)Math.Sqrt(c.radius * c.radius - aside);
                if (distance <= maxDistance && (!hitInfo.transform || distance < hitInfo.distance))
                    hitInfo = new RaycastHit { transform = c.transform, distance = distance };
            }
            return hitInfo.transform;
        }
    }
}
