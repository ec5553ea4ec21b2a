// A plain stand-in for the Unity engine, which is not here: only the members that src/ calls,
// a frame loop in Engine, and what example/ needs to build a scene. Every turn is about y.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Quaternion
    {
        public float angle; // degrees about y, clockwise seen from above
        public static Quaternion identity => default;
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            double r = q.angle * Math.PI / 180, cos = Math.Cos(r), sin = Math.Sin(r);
            return new Vector3((float)(v.x * cos + v.z * sin), v.y, (float)(v.z * cos - v.x * sin));
        }
    }

    public enum Space { Self }
    public enum ForceMode { VelocityChange }
    public enum KeyCode { W, S, A, D, Escape, Mouse0 }

    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            // Here the copy is always active, and its component fields are shallow copies that
            // still point at the original's targets. Unity copies the active state and remaps
            // references within the copied object.
            copy.components = original.components.Select(c => (Component)c.MemberwiseClone()).ToList();
            copy.components.ForEach(c => c.gameObject = copy);
            (copy.transform.position, copy.transform.rotation) = (position, rotation);
            return copy;
        }

        /// <summary>
        /// Removal here is immediate, while Unity destroys the object at the end of the frame.
        /// </summary>
        public static void Destroy(GameObject gameObject) => Engine.objects.Remove(gameObject);
    }

    public class GameObject : Object
    {
        internal List<Component> components = new();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public GameObject(string name) { this.name = name; AddComponent<Transform>(); Engine.objects.Add(this); }
        public Transform transform => (Transform)components[0];
        /// <summary>
        /// Only the flag changes here, while Unity also calls OnEnable or OnDisable on the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string tag) => this.tag == tag;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public void Translate(Vector3 translation) => position += rotation * translation;
        /// <summary>
        /// Only the y angle is used here, and x, z and relativeTo are ignored; Unity rotates about
        /// all three axes.
        /// </summary>
        public void Rotate(float x, float y, float z, Space relativeTo) => rotation.angle += y;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public void AddRelativeForce(Vector3 force, ForceMode mode) => velocity += transform.rotation * force;
    }

    public class Collider : Component { public float radius = 0.5f; public bool isTrigger; }

    public class Collision { public GameObject gameObject; }

    public class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) => this.seconds = seconds; }

    public static class Time { public static float deltaTime, time; }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new(), before = held;
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && before.Contains(key);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
    }

    public static class Application { public static bool quitting; public static void Quit() => quitting = true; }

    // Not the engine's API: the loaded scene and the loop that calls the scripts once a frame.
    public static class Engine
    {
        public static string scene;
        public static readonly List<GameObject> objects = new();
        public static Action<string> build; // the builder of the scene named
        internal static string next;
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float due)> routines = new();
        static readonly HashSet<(Collider, Collider)> touching = new();

        public static void Frame(float seconds, IEnumerable<KeyCode> keys)
        {
            if (next != null)
            {
                (scene, next) = (next, null);
                objects.Clear();
                routines.Clear();
                touching.Clear();
                build(scene);
            }
            (Time.deltaTime, Time.time, Input.before, Input.held) = (seconds, Time.time + seconds, Input.held, keys.ToHashSet());
            var active = objects.Where(o => o.activeSelf).ToList();
            foreach (var body in active.SelectMany(o => o.components.OfType<Rigidbody>()))
                body.transform.position += body.velocity * seconds;
            var colliders = active.SelectMany(o => o.components.OfType<Collider>()).ToList();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++) Touch(colliders[i], colliders[j]);
            foreach (var script in active.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
            {
                if (!script.gameObject.activeSelf) continue;
                if (!script.started) Call(script, "Start");
                script.started = true;
                Call(script, "Update");
            }
            routines.RemoveAll(r => !r.owner.gameObject.activeSelf);
            foreach (var r in routines.Where(r => r.due <= Time.time).ToList())
            {
                routines.Remove(r);
                Step(r.owner, r.routine);
            }
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        static void Touch(Collider a, Collider b)
        {
            Vector3 d = a.transform.position + b.transform.position * -1;
            bool meet = Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z) < a.radius + b.radius;
            // Here messages go to any overlapping pair, with no Rigidbody needed and no
            // OnTriggerExit. Unity needs a Rigidbody on one of the two and does send
            // OnTriggerExit.
            if (meet ? !touching.Add((a, b)) : !touching.Remove((a, b))) return;
            bool trigger = a.isTrigger || b.isTrigger;
            if (trigger && !meet) return;
            string message = trigger ? "OnTriggerEnter" : meet ? "OnCollisionEnter" : "OnCollisionExit";
            Send(a, message, trigger ? b : new Collision { gameObject = b.gameObject });
            Send(b, message, trigger ? a : new Collision { gameObject = a.gameObject });
        }

        static void Send(Component to, string message, object argument)
        {
            foreach (var script in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (to.gameObject.activeSelf) Call(script, message, argument);
        }

        static void Call(MonoBehaviour script, string method, params object[] arguments) =>
            script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(script, arguments);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { public static void LoadScene(string sceneName) => Engine.next = sceneName; }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : MonoBehaviour
    {
        public float length;
        float played;
        public event Action<VideoPlayer> loopPointReached;
        void Update()
        {
            if ((played += Time.deltaTime) < length) return;
            played = 0;
            loopPointReached?.Invoke(this);
        }
    }
}
