// A plain stand-in for the Unity engine: only the members that src/ and the start call, and a frame
// that runs the scripts as Unity does. It draws nothing and finds no contacts itself.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : System.Attribute { }

    public enum KeyCode { Space }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 zero => default;
        public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public struct Quaternion { public static Quaternion identity; }

    public static class Time { public static float deltaTime; }

    public static class Application { public static int targetFrameRate = -1; }

    public static class Random
    {
        public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
    }

    public static class Input
    {
        // Pressed by the host for the next frame only.
        public static KeyCode? keyDown;
        public static int? buttonDown;
        public static bool GetKeyDown(KeyCode key) => keyDown == key;
        public static bool GetMouseButtonDown(int button) => buttonDown == button;
    }

    public class Transform
    {
        public Vector3 position, localScale = new Vector3(1, 1, 1);
    }

    public class GameObject
    {
        // The loaded scene: a new object joins it.
        internal static readonly List<GameObject> scene = new();
        internal readonly List<Component> components = new();
        internal bool destroyed;
        public string tag;
        public Transform transform = new();
        public GameObject() => scene.Add(this);
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public bool CompareTag(string tag) => this.tag == tag;
        public static GameObject FindWithTag(string tag) => scene.Find(o => o.CompareTag(tag));

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public static void Destroy(GameObject obj) => obj.destroyed = true;
        public static T[] FindObjectsOfType<T>() => GameObject.scene.SelectMany(o => o.components).OfType<T>().ToArray();

        // Copies the tag and the components with their fields.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject { tag = original.tag };
            copy.transform.position = position;
            foreach (var component in original.components)
            {
                // The copy keeps a scale of 1 and shares reference fields, such as lists, with the
                // original, while Unity copies the prefab's scale and its serialized fields.
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        // Calls a message method such as Start by name, private or not.
        public void SendMessage(string methodName, params object[] args) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public class Rigidbody2D : Component
    {
        Vector2 force;
        public Vector2 velocity;
        public Vector2 position { get => transform.position; set => transform.position = value; }
        public void AddForce(Vector2 force) => this.force = new Vector2(this.force.x + force.x, this.force.y + force.y);

        // A physics step with mass 1 and gravity; it uses up the force added since the last one.
        internal void Step(float dt)
        {
            velocity = new Vector2(velocity.x + force.x * dt, velocity.y + (force.y - 9.81f) * dt);
            position = new Vector2(position.x + velocity.x * dt, position.y + velocity.y * dt);
            force = Vector2.zero;
        }
    }

    public class Collider2D : Component { }

    public class CircleCollider2D : Collider2D { }

    public class Collision2D { public GameObject gameObject; }

    public static class Engine
    {
        public static void Frame()
        {
            SceneManagement.SceneManager.Apply();
            var behaviours = Component.FindObjectsOfType<MonoBehaviour>();
            foreach (var behaviour in behaviours)
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.SendMessage("Start");
                }
            // deltaTime is fixed at 1 / targetFrameRate rather than measured as in Unity, so at
            // the default of -1 it is -1.
            Time.deltaTime = 1f / Application.targetFrameRate;
            foreach (var behaviour in behaviours) behaviour.SendMessage("Update");
            // Bodies step once a frame after Update, not in Unity's fixed-timestep physics loop.
            foreach (var body in Component.FindObjectsOfType<Rigidbody2D>()) body.Step(Time.deltaTime);
            foreach (var behaviour in behaviours) behaviour.SendMessage("LateUpdate");
            GameObject.scene.RemoveAll(o => o.destroyed);
            Input.keyDown = null;
            Input.buttonDown = null;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }
}

namespace UnityEngine.Events { }

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    public static class SceneManager
    {
        static readonly Dictionary<string, System.Action> builders = new();
        static string active, pending;

        // No scene files: the host registers the code that builds a scene.
        public static void Register(string name, System.Action build) => builders[name] = build;
        public static void LoadScene(string name) => pending = name;
        public static Scene GetActiveScene() => new Scene { name = active };

        // At the start of a frame, a loaded scene replaces all objects.
        internal static void Apply()
        {
            if (pending == null) return;
            GameObject.scene.Clear();
            active = pending;
            pending = null;
            builders[active]();
        }
    }
}
