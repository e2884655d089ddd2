// Stand-in for the Unity engine: only the members that the scripts and the start call, and a plain frame loop.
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
        /// Unity destroys objects at the end of the frame, but this stub marks the object at once
        /// and drops a GameObject from the scene list immediately.
        /// </summary>
        public static void Destroy(Object obj) { obj.destroyed = true; GameObject.scene.Remove(obj as GameObject); }
        public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;
    }

    public class GameObject : Object
    {
        internal static List<GameObject> scene = new();
        internal List<Component> components = new();
        public Transform transform;
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public GameObject(string name) { this.name = name; scene.Add(this); transform = AddComponent<Transform>(); }
        public T AddComponent<T>() where T : Component, new() { var component = new T { gameObject = this }; components.Add(component); return component; }
        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string tag) => this.tag == tag;
        /// <summary>
        /// Unity's Find returns only active objects, but this stub also returns inactive ones.
        /// </summary>
        public static GameObject Find(string name) => scene.FirstOrDefault(o => o.name == name);
        /// <summary>
        /// This calls the method on every component and silently skips any that lack it, whereas
        /// Unity by default logs an error when no script receives the message.
        /// </summary>
        public void SendMessage(string methodName, object value) { foreach (var component in components) component.Call(methodName, value); }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() where T : Component => gameObject.components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() where T : Component => GetComponent<T>() ?? transform.children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        internal void Call(string methodName, params object[] args) => GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public void Invoke(string methodName, float time) => Engine.invokes.Add((Engine.clock + time, this, methodName));
    }

    public class Transform : Component
    {
        public Vector3 position, localScale = new Vector3(1, 1, 1);
        internal List<Transform> children = new();
        public void SetParent(Transform parent) => parent.children.Add(this);
        public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Math.Clamp(t, 0, 1); return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t); }
    }

    public class Rigidbody2D : Component { public Vector2 velocity; }

    public class Animator : Behaviour
    {
        public void SetFloat(string name, float value) { }
        public void SetBool(string name, bool value) { }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D { public Vector2 size; }

    public struct LayerMask { public int value; }

    public static class Physics2D
    {
        public static Collider2D OverlapCircle(Vector2 point, float radius, LayerMask layerMask) => GameObject.scene.Where(o => o.activeSelf && (layerMask.value & 1 << o.layer) != 0).SelectMany(o => o.components.OfType<BoxCollider2D>()).FirstOrDefault(box =>
        {
            Vector2 center = box.transform.position;
            float dx = Math.Max(Math.Abs(point.x - center.x) - box.size.x / 2, 0), dy = Math.Max(Math.Abs(point.y - center.y) - box.size.y / 2, 0);
            return dx * dx + dy * dy <= radius * radius;
        });
    }

    public static class Input
    {
        public static Dictionary<string, float> axes = new();
        public static HashSet<string> pressed = new();
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key.ToString());
    }

    public enum KeyCode { Z, Escape }

    public static class Time { public static float deltaTime, timeScale = 1f; }

    public static class Mathf { public static float Abs(float f) => Math.Abs(f); }

    public static class Debug { public static void Log(object message) => Console.Error.WriteLine(message); }

    public static class Application
    {
        public static event Action quitting;
        public static void Quit() => quitting?.Invoke();
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color white => new Color { r = 1, g = 1, b = 1, a = 1 };
    }

    public class SerializeField : Attribute { }

    public static class Engine
    {
        internal static double clock;
        internal static List<(double due, MonoBehaviour script, string methodName)> invokes = new();

        // A frame: Start once then Update for each script of an active object, physics, due Invokes, then the presses clear.
        public static void Frame(float step)
        {
            Time.deltaTime = step * Time.timeScale;
            foreach (var script in GameObject.scene.ToList().Where(o => o && o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()))
            {
                if (!script.started) { script.started = true; script.Call("Start"); }
                script.Call("Update");
            }
            // Bodies only move by their velocity here; unlike Unity, there is no gravity and no
            // collision.
            foreach (var body in GameObject.scene.SelectMany(o => o.components.OfType<Rigidbody2D>()))
            {
                var p = body.transform.position;
                body.transform.position = new Vector3(p.x + body.velocity.x * Time.deltaTime, p.y + body.velocity.y * Time.deltaTime, p.z);
            }
            clock += Time.deltaTime;
            foreach (var due in invokes.Where(i => i.due <= clock).ToList()) { invokes.Remove(due); due.script.Call(due.methodName); }
            Input.axes.Clear();
            Input.pressed.Clear();
            InputSystem.Gamepad.current?.aButton.wasPressedThisFrame = false;
        }

        public static void Clear() { GameObject.scene.Clear(); invokes.Clear(); Time.timeScale = 1f; }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public int buildIndex; public string name; }

    public static class SceneManager
    {
        static Scene active;
        public static Scene GetActiveScene() => active;
        /// <summary>
        /// Only the active scene record changes; unlike a Unity scene load, the current objects
        /// stay in place.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => active = new Scene { buildIndex = sceneBuildIndex };
        public static void LoadScene(string sceneName) => active = new Scene { name = sceneName };
    }
}

namespace UnityEngine.InputSystem
{
    public class Gamepad { public static Gamepad current; public ButtonControl aButton = new(); }

    public class ButtonControl { public bool wasPressedThisFrame; }
}

namespace TMPro
{
    public class TMP_FontAsset : UnityEngine.Object { }

    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text;
        public TMP_FontAsset font;
        public float fontSize;
        public UnityEngine.Color color;
    }
}
