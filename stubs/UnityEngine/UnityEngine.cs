// A stand-in for the Unity engine, not Unity itself: only the members the game's scripts call,
// with a plain frame loop (Application.Frame), box triggers and ray hits in x and y, and no renderer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool dead;
    static bool Gone(Object o) => (object)o == null || o.dead || o is Component c && c.gameObject.dead;
    public static implicit operator bool(Object o) => !Gone(o);
    public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : (object)a == b;
    public static bool operator !=(Object a, Object b) => !(a == b);
    /// <summary>
    /// Marks the object gone at once, so checks in the same frame already see it destroyed; Unity
    /// delays destruction until after the current Update loop.
    /// </summary>
    public static void Destroy(Object o) => o.dead = true;

    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
        var s = ((Component)original).gameObject;
        var g = new GameObject(s.name + "(Clone)") { tag = s.tag };
        foreach (Object c in s.comps)
        {
            var k = (Component)c.MemberwiseClone();
            k.gameObject = g;
            g.comps.Add(k);
        }
        g.transform.position = position;
        g.transform.rotation = rotation;
        return g.transform;
    }
}

public class GameObject : Object
{
    public static List<GameObject> scene = new List<GameObject>();
    public List<Component> comps = new List<Component>();
    public string tag = "Untagged";
    public Transform transform;

    public GameObject(string name, bool inScene = true)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        if (inScene) scene.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        comps.Add(c);
        return c;
    }

    public static GameObject Find(string name) => scene.Find(g => g && g.name == name);
    public Component GetComponent(Type type) => comps.Find(type.IsInstanceOfType);
    public GUIText guiText => (GUIText)GetComponent(typeof(GUIText));
    public Collider collider => (Collider)GetComponent(typeof(Collider));
    public Camera camera => (Camera)GetComponent(typeof(Camera));
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public new string name => gameObject.name;
    public string tag => gameObject.tag;
    public Component GetComponent(Type type) => gameObject.GetComponent(type);
    public GUIText guiText => gameObject.guiText;
    public Collider collider => gameObject.collider;
}

public class MonoBehaviour : Component
{
    internal static List<(MonoBehaviour, IEnumerator)> routines = new List<(MonoBehaviour, IEnumerator)>();
    internal bool started;

    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext()) routines.Add((this, routine));
    }
}

public class WaitForSeconds
{
    internal float until;
    public WaitForSeconds(float seconds) { until = Time.time + seconds; }
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;
    public Transform parent;
}

public class Collider : Component { }

public class BoxCollider : Collider
{
    public Vector3 size = new Vector3(1, 1, 1);

    internal bool Holds(Vector3 p, Vector3 s)
    {
        var q = transform.position;
        return Math.Abs(q.x - p.x) * 2 < size.x + s.x && Math.Abs(q.y - p.y) * 2 < size.y + s.y;
    }
}

public class GUIText : Component { public string text = ""; }

public class Camera : Component
{
    /// <summary>
    /// Maps the point at 100 pixels a unit around the screen centre into a ray with no direction,
    /// unlike Unity, which projects through the camera.
    /// </summary>
    public Ray ScreenPointToRay(Vector3 p)
    {
        var c = transform.position;
        return new Ray { origin = new Vector3(c.x + (p.x - Screen.width / 2) / 100, c.y + (p.y - Screen.height / 2) / 100, c.z) };
    }
}

public struct Ray { public Vector3 origin; }

public struct RaycastHit { public Transform transform; }

public static class Physics
{
    /// <summary>
    /// Ignores direction and distance and hits the first box holding the ray's origin in x and y,
    /// unlike Unity, which casts along the ray.
    /// </summary>
    public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
    {
        var box = Application.Boxes().FirstOrDefault(b => b.Holds(ray.origin, new Vector3()));
        hit = new RaycastHit { transform = box ? box.transform : null };
        return box;
    }
}

public struct Vector2
{
    public float x, y;
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
}

public struct Quaternion { }

public struct Rect { public Rect(float x, float y, float width, float height) { } }

public static class Mathf
{
    public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);
    public static float Round(float f) => (float)Math.Round(f);
}

public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

public static class Time { public static float time, deltaTime = 0.02f; }

public static class Screen { public static int width = 800, height = 600; }

public static class Random
{
    static System.Random r = new System.Random();
    public static int seed { set { r = new System.Random(value); } }
    public static int Range(int min, int max) => r.Next(min, max);
}

public static class PlayerPrefs
{
    static Dictionary<string, int> ints = new Dictionary<string, int>();
    public static void SetInt(string key, int value) => ints[key] = value;
    public static int GetInt(string key) => ints.GetValueOrDefault(key);
}

public enum TouchPhase { Began, Moved }

public struct Touch
{
    public Vector2 deltaPosition;
    public TouchPhase phase;
}

// Input for one frame, set by the start before Application.Frame; the frame clears all but the pointer.
public static class Input
{
    public static int touchCount;
    public static Touch touch;
    public static Vector3 mousePosition;
    public static string buttonDown, buttonUp;
    /// <summary>
    /// The index is ignored and the one touch is returned, where Unity gives the touch at that
    /// index.
    /// </summary>
    public static Touch GetTouch(int index) => touch;
    public static bool GetButtonDown(string name) => buttonDown == name;
    public static bool GetButtonUp(string name) => buttonUp == name;
}

public static class GUI
{
    public static List<string> labels = new List<string>();
    public static void Label(Rect position, string text) => labels.Add(text);
}

public static class Application
{
    public static Action[] levels;
    static int pending = -1;

    public static void LoadLevel(int index) => pending = index;

    public static void Load(int index)
    {
        pending = -1;
        GameObject.scene.Clear();
        MonoBehaviour.routines.Clear();
        GUI.labels.Clear();
        levels[index]();
    }

    internal static IEnumerable<BoxCollider> Boxes() => GameObject.scene.Select(g => g.collider as BoxCollider).Where(b => b);

    static List<MonoBehaviour> Behaviours() => GameObject.scene.SelectMany(g => g.comps).OfType<MonoBehaviour>().ToList();

    static void Call(MonoBehaviour b, string method, params object[] args)
    {
        if (b) b.GetType().GetMethod(method)?.Invoke(b, args);
    }

    public static void Frame()
    {
        Time.time += Time.deltaTime;
        foreach (var b in Behaviours())
        {
            if (!b.started) { b.started = true; Call(b, "Start"); }
            Call(b, "Update");
        }
        foreach (var (b, r) in MonoBehaviour.routines.ToList())
            if (!b || !(r.Current is WaitForSeconds w && Time.time < w.until) && !r.MoveNext())
                MonoBehaviour.routines.Remove((b, r));
        var boxes = Boxes().ToList();
        // OnTriggerEnter is called on every frame two boxes overlap, with no trigger flag or
        // rigidbody, unlike Unity, which calls it once when the overlap begins.
        foreach (var a in boxes)
            foreach (var o in boxes)
                if (a && o && a != o && a.Holds(o.transform.position, o.size))
                    foreach (var b in a.gameObject.comps.OfType<MonoBehaviour>()) Call(b, "OnTriggerEnter", o);
        GUI.labels.Clear();
        foreach (var b in Behaviours()) Call(b, "OnGUI");
        Input.touchCount = 0;
        Input.buttonDown = Input.buttonUp = null;
        GameObject.scene.RemoveAll(g => !g);
        if (pending >= 0) Load(pending);
    }
}
