// Stand-in for the part of the Unity engine that the scripts use; Unity itself is not rebuilt.
// Objects, components and PlayerPrefs live in memory, and the host (example, tests) runs frames
// with Engine.Frame and builds each scene that SceneManager.LoadScene hands to SceneManager.build.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object counts as null.
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Takes effect at once in this stub; Unity destroys at the end of the current frame.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is GameObject g)
            {
                GameObject.all.Remove(g);
                g.components.ForEach(c => c.destroyed = true);
            }
            else if (o is Component c) c.gameObject.components.Remove(c);
            if (!(o is null)) o.destroyed = true;
        }

        public static T FindObjectOfType<T>() => GameObject.live.OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal static IEnumerable<Component> live => all.Where(g => g.activeSelf).SelectMany(g => g.components);
        public readonly Transform transform;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name = "")
        {
            this.name = name;
            all.Add(this);
            transform = AddComponent<Transform>();
        }

        // Awake comes when the object is first activated, or in the next frame, after the host has set the fields.
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Activation runs only Awake here; Unity also calls OnEnable, and OnDisable when an object
        /// is deactivated.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value) components.OfType<MonoBehaviour>().ToList().ForEach(m => m.Wake());
        }

        /// <summary>
        /// A method no component has is skipped silently here; Unity's default logs an error for a
        /// message with no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value) =>
            components.OfType<MonoBehaviour>().ToList().ForEach(m => m.Call(methodName, value));

        public static GameObject Find(string name) => all.Find(g => g.activeSelf && g.name == name);

        public static GameObject FindWithTag(string tag) => all.Find(g => g.activeSelf && g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.components.Find(type.IsInstanceOfType);
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field in this stub: changing it calls no OnEnable or OnDisable, as Unity would.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        internal object Call(string methodName, params object[] args) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, args);

        internal void Wake()
        {
            if (!awake)
            {
                awake = true;
                Call("Awake");
            }
        }

        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Call(methodName));

        // Runs to the first yield now; the rest resumes in Engine.Frame once its wait is over.
        public void StartCoroutine(IEnumerator routine)
        {
            // A routine yielding null that starts during Update gets the current time, so it
            // resumes later in this same Frame; Unity resumes it in the next frame.
            if (this && routine.MoveNext())
                Engine.routines.Add((this, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
        }

        // The compiler names an iterator's class <Method>d__N.
        public void StopCoroutine(string methodName) =>
            Engine.routines.RemoveAll(r => r.owner == this && r.routine.GetType().Name.StartsWith($"<{methodName}>"));

        public static void print(object message) => Console.WriteLine(message);
    }

    // Not Unity's: the host calls Frame once a frame, as Unity's player loop would.
    public static class Engine
    {
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine, float at)> routines =
            new List<(MonoBehaviour, IEnumerator, float)>();

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            var live = GameObject.live.OfType<MonoBehaviour>().Where(m => m.enabled).ToList();
            live.ForEach(m => m.Wake());
            foreach (var m in live.Where(m => m && !m.started))
            {
                m.started = true;
                m.Call("Start");
            }
            foreach (var m in live.Where(m => m && m.enabled)) m.Call("Update");
            foreach (var r in routines.Where(r => r.at <= Time.time).ToList())
            {
                routines.Remove(r);
                r.owner.StartCoroutine(r.routine);
            }
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float deltaTime, time, timeScale = 1;
    }

    public static class Input
    {
        // Set by the host.
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        /// <summary>
        /// An axis never set gives 0 here; Unity throws an ArgumentException for an axis that is
        /// not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> saved = new Dictionary<string, object>();
        public static int GetInt(string key) => saved.GetValueOrDefault(key) is int i ? i : 0;
        public static float GetFloat(string key) => saved.GetValueOrDefault(key) is float f ? f : 0;
        public static void SetInt(string key, int value) => saved[key] = value;
        public static void SetFloat(string key, float value) => saved[key] = value;
        public static void DeleteAll() => saved.Clear();
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)Math.Floor(f);
    }

    // No browser and no player window here: both write what was asked.
    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
        public static void Quit() => Console.WriteLine("Quit");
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

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static float Distance(Vector3 a, Vector3 b)
        {
            var d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        // Moves along the object's own axes, as Translate does by default.
        public void Translate(float x, float y, float z)
        {
            var q = new System.Numerics.Quaternion(rotation.x, rotation.y, rotation.z, rotation.w);
            var v = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(x, y, z), q);
            position += new Vector3(v.X, v.Y, v.Z);
        }

        // Turns the forward (z) axis toward the target, keeping up as up.
        public void LookAt(Transform target)
        {
            var d = target.position - position;
            var q = System.Numerics.Quaternion.CreateFromYawPitchRoll(
                (float)Math.Atan2(d.x, d.z), (float)-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)), 0);
            rotation = new Quaternion(q.X, q.Y, q.Z, q.W);
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;

        // No sound device here: it writes what it would play.
        public void Play(ulong delay) => Console.WriteLine($"{gameObject.name} plays after {delay} samples");
    }

    public class Collider : Component
    {
    }

    public class Canvas : Behaviour
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        float fill = 1;

        public float fillAmount
        {
            get => fill;
            set => fill = Math.Clamp(value, 0f, 1f);
        }
    }

    public class Slider : Component
    {
        public float value;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        Action listeners;
        public void AddListener(Action call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Not Unity's: the host builds the named scene here, as the scene file would.
        public static Action<string> build;

        /// <summary>
        /// Swaps scenes before returning; Unity completes a LoadScene in the next frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            GameObject.all.ToList().ForEach(Object.Destroy);
            Console.WriteLine("Scene " + sceneName);
            build?.Invoke(sceneName);
        }
    }
}

namespace UnityEngine.Advertisements
{
    // Nothing of it is called; the scripts only name the namespace.
    public static class Advertisement
    {
    }
}
