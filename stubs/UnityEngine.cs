// Stand-in for Unity's engine (UnityEngine), not rebuilt: the members that the game's scripts and
// the host in example/ call. What a player would see is printed, one line a change.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public struct Vector2 {
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public override string ToString() => $"({x:0.##}, {y:0.##})";
}

public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 zero;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

public struct Quaternion {
    public Vector3 eulerAngles;
    public static Quaternion identity;
    public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
}

public struct Color {
    public float a;
}

public struct LayerMask {
    public int value;
    public static implicit operator int(LayerMask mask) => mask.value;
    public static implicit operator LayerMask(int value) => new LayerMask { value = value };
}

public struct AnimatorStateInfo { }
/// <summary>
/// Only Escape is defined, so the host's key command accepts no other name; Unity's KeyCode lists
/// every key.
/// </summary>
public enum KeyCode { Escape }
public class HideInInspector : Attribute { }

public static class Mathf {
    public const float Rad2Deg = 57.29578f;
    public static float Atan2(float y, float x) => MathF.Atan2(y, x);
}

public static class Screen {
    public static int width, height;
}

public static class Time {
    public static float timeScale = 1, deltaTime, time;
    public static int frameCount;
}

public static class Input {
    public static readonly HashSet<KeyCode> down = new();
    public static bool GetKeyDown(KeyCode key) => down.Contains(key);
}

public static class Application {
    public static bool quit;
    public static void Quit() {
        quit = true;
        Engine.Log("The game quits");
    }
}

public static class PlayerPrefs {
    /// <summary>
    /// Values live only in memory for this run, unlike Unity, which saves PlayerPrefs between
    /// sessions.
    /// </summary>
    private static readonly Dictionary<string, int> prefs = new();
    public static void SetInt(string key, int value) => prefs[key] = value;
    public static int GetInt(string key) => prefs.GetValueOrDefault(key);
    public static bool HasKey(string key) => prefs.ContainsKey(key);
    public static void DeleteAll() => prefs.Clear();
}

public class Object {
    internal virtual bool alive => true;
    public static implicit operator bool(Object o) => !(o is null) && o.alive;
    public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
    public static bool operator !=(Object a, Object b) => !(a == b);

    /// <summary>
    /// The object goes at once, and OnDestroy is called straight away, unlike Unity, which destroys
    /// at the end of the current frame. Only a GameObject can be passed here.
    /// </summary>
    public static void Destroy(GameObject g) {
        Engine.Log(g.name + " destroyed");
        Remove(g);
    }

    private static void Remove(GameObject g) {
        g.destroyed = true;
        Engine.objects.Remove(g);
        foreach (var c in g.components.ToList()) Engine.Call(c, "OnDestroy");
        foreach (Transform child in g.transform) Remove(child.gameObject);
    }

    // Clones the object with its children; the clone's references to the original's own parts
    // point at the clone's.
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
        var map = new Dictionary<object, object>();
        var clone = Copy(original, map);
        clone.name += "(Clone)";
        foreach (var o in map.Values) {
            for (var t = o.GetType(); t != null; t = t.BaseType) {
                foreach (var f in t.GetFields(Engine.all | BindingFlags.DeclaredOnly)) {
                    var v = f.GetValue(o);
                    if (v is Object[] array) {
                        var copy = (Object[])array.Clone();
                        for (var i = 0; i < copy.Length; i++) copy[i] = (Object)Mapped(copy[i]);
                        v = copy;
                    }
                    f.SetValue(o, Mapped(v));
                }
            }
        }
        object Mapped(object x) => x != null && map.TryGetValue(x, out var m) ? m : x;
        clone.transform.Place(position);
        clone.transform.rotation = rotation;
        Engine.Log($"{clone.name} spawned at {position}");
        foreach (var c in map.Values.OfType<Component>().ToList()) Engine.Call(c, "Awake");
        return clone;
    }

    private static GameObject Copy(GameObject g, Dictionary<object, object> map) {
        var clone = (GameObject)g.MemberwiseClone();
        map[g] = clone;
        clone.components = g.components.Select(c => map[c] = c.MemberwiseClone()).Cast<Component>().ToList();
        Engine.objects.Add(clone);
        foreach (Transform child in g.transform) Copy(child.gameObject, map);
        return clone;
    }
}

public class GameObject : Object {
    public string name, tag = "Untagged";
    public int layer;
    public bool activeSelf = true;
    internal bool destroyed;
    internal List<Component> components = new();
    internal override bool alive => !destroyed;
    public Transform transform => (Transform)components[0];
    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public GameObject(string name) {
        this.name = name;
        AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    // The first component is the Transform, or a RectTransform in its place.
    public T AddComponent<T>() where T : Component, new() {
        var c = new T { gameObject = this };
        if (c is Transform) components.Clear();
        components.Add(c);
        Engine.Call(c, "Awake");
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SetActive(bool value) {
        if (activeSelf != value) Engine.Log(name + (value ? " shown" : " hidden"));
        activeSelf = value;
    }

    /// <summary>
    /// A method that no component has is skipped silently, unlike Unity, whose default option logs
    /// an error when no receiver is found.
    /// </summary>
    public void SendMessage(string method, object value = null) {
        if (!this) return;
        foreach (var c in components.ToList()) Engine.Call(c, method, value);
    }

    // An active object by name, or by the end of its path, such as "Militia(Clone)/Head".
    public static GameObject Find(string path) => Engine.objects.Find(g => g.activeInHierarchy && ("/" + g.path).EndsWith("/" + path));

    private string path => (transform.parent == null ? "" : transform.parent.gameObject.path + "/") + name;
}

public class Component : Object {
    public GameObject gameObject;
    internal override bool alive => gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component, IEnumerable {
    public Transform parent;
    public Quaternion rotation;
    private Transform[] children = { };
    private Vector3 local;

    public Vector3 position {
        get => parent == null ? local : parent.position + local;
        set {
            Place(value);
            Engine.Log($"{gameObject.name} moves to {value}");
        }
    }

    public Vector3 eulerAngles {
        get => rotation.eulerAngles;
        set {
            rotation.eulerAngles = value;
            Engine.Log($"{gameObject.name} turns to {value}");
        }
    }

    /// <summary>
    /// Setting the scale only prints it; nothing is stored and it cannot be read back, unlike
    /// Unity's Transform.
    /// </summary>
    public Vector3 localScale {
        set => Engine.Log($"{gameObject.name} scales to {value}");
    }

    public void SetParent(Transform p) {
        parent = p;
        p.children = p.children.Append(this).ToArray();
    }

    internal void Place(Vector3 world) => local = parent == null ? world : world - parent.position;

    public IEnumerator GetEnumerator() => children.GetEnumerator();
}

public class RectTransform : Transform {
    private Vector2 size;

    public Vector2 sizeDelta {
        get => size;
        set {
            size = value;
            Engine.Log($"{gameObject.name} size {value}");
        }
    }

    /// <summary>
    /// Only prints the value; unlike Unity, nothing is stored or read back.
    /// </summary>
    public Vector2 anchoredPosition {
        set => Engine.Log($"{gameObject.name} at {value}");
    }
}

public class Behaviour : Component {
    internal bool started;
    public virtual bool enabled { get; set; } = true;
}

public class MonoBehaviour : Behaviour {
    public void StartCoroutine(IEnumerator routine) => Run(routine, null);
    public void StartCoroutine(string method, object value = null) => Run((IEnumerator)Engine.Call(this, method, value), method);
    public void StopCoroutine(string method) => Engine.routines.RemoveAll(r => r.owner == this && r.name == method);
    public void StopCoroutine(IEnumerator routine) => Engine.routines.RemoveAll(r => r.owner == this && r.stack.Last() == routine);

    private void Run(IEnumerator routine, string method) {
        var r = new Routine { owner = this, name = method };
        r.stack.Push(routine);
        Engine.routines.Add(r);
        if (!r.Advance()) Engine.routines.Remove(r);
    }
}

public class WaitForSeconds {
    public readonly float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public class AsyncOperation {
    public float progress;
    public bool allowSceneActivation, isDone;
    internal int scene;
}

internal class Routine {
    public MonoBehaviour owner;
    public string name;
    public int at;
    public readonly Stack<IEnumerator> stack = new();
    private object wait;
    private float until;

    // Runs the coroutine, nested ones included, to its next yield; false once it has ended.
    public bool Advance() {
        while (stack.Count > 0) {
            if (wait is WaitForSeconds && Time.time < until) return true;
            if (wait is AsyncOperation op && !op.isDone) return true;
            if (!stack.Peek().MoveNext()) {
                stack.Pop();
                wait = null;
                continue;
            }
            wait = stack.Peek().Current;
            if (wait is IEnumerator nested) {
                stack.Push(nested);
                continue;
            }
            until = Time.time + ((wait as WaitForSeconds)?.seconds ?? 0);
            at = Time.frameCount;
            return true;
        }
        return false;
    }
}

// The engine's frame, for the host: a pending scene opens, then Start once, Update, and the
// coroutines that did not yield in this frame.
public static class Engine {
    public const float frame = 0.1f;
    public static readonly List<GameObject> objects = new();
    internal static readonly List<Routine> routines = new();
    internal const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    public static void Step() {
        Time.frameCount++;
        SceneManager.Advance();
        Time.deltaTime = frame * Time.timeScale;
        Time.time += Time.deltaTime;
        Each(b => {
            if (!b.started) {
                b.started = true;
                Call(b, "Start");
            }
        });
        Each(b => Call(b, "Update"));
        foreach (var r in routines.ToList()) {
            if (!r.owner) routines.Remove(r);
            else if (r.at < Time.frameCount && r.owner.gameObject.activeInHierarchy && routines.Contains(r) && !r.Advance()) routines.Remove(r);
        }
        Input.down.Clear();
    }

    private static void Each(Action<Behaviour> action) {
        foreach (var b in objects.SelectMany(g => g.components.OfType<Behaviour>()).ToList()) {
            if (b && b.gameObject.activeInHierarchy && b.enabled) action(b);
        }
    }

    // Calls a method by name, public or private, declared on the target's class or a base.
    internal static object Call(object target, string method, object value = null) {
        for (var t = target.GetType(); t != null; t = t.BaseType) {
            var m = t.GetMethods(all | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == method);
            if (m == null) continue;
            var p = m.GetParameters();
            return m.Invoke(target, p.Length == 0 ? null : new[] { value is IConvertible ? Convert.ChangeType(value, p[0].ParameterType) : value });
        }
        return null;
    }

    public static void Log(string line) {
        if (!SceneManager.building) Console.WriteLine(line.Replace("\n", " "));
    }
}

public class Camera : Behaviour {
    public float orthographicSize;
    /// <summary>
    /// With no object tagged MainCamera, Find gives null and this throws, unlike Unity, which
    /// returns null.
    /// </summary>
    public static Camera main => Engine.objects.Find(g => g.tag == "MainCamera").GetComponent<Camera>();

    // Orthographic, looking along -x: screen right is +z, up is +y.
    public Vector3 WorldToScreenPoint(Vector3 p) {
        var c = transform.position;
        var perPixel = 2 * orthographicSize / Screen.height;
        return new Vector3((p.z - c.z) / perPixel + Screen.width / 2f, (p.y - c.y) / perPixel + Screen.height / 2f, c.x - p.x);
    }
}

public class StateMachineBehaviour {
    public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
}

// One default state, entered as the animator starts or is enabled again, and left on a trigger.
public class Animator : Behaviour {
    public List<StateMachineBehaviour> behaviours = new();
    private bool on = true, inDefault;

    public override bool enabled {
        get => on;
        set {
            if (on != value) Engine.Log($"{gameObject.name} animator {(value ? "on" : "off")}");
            if (value && !on && started) Enter();
            on = value;
        }
    }

    private void Start() => Enter();

    private void Enter() {
        inDefault = true;
        foreach (var b in behaviours) b.OnStateEnter(this, default, 0);
    }

    public void SetTrigger(string name) {
        Engine.Log($"{gameObject.name}: {name}");
        if (inDefault && on) {
            inDefault = false;
            foreach (var b in behaviours) b.OnStateExit(this, default, 0);
        }
    }
}

public class AudioSource : Behaviour {
    public void Play() => Engine.Log(gameObject.name + " sound plays");
}

public class Collider : Component { }

public class Collision {
    public GameObject gameObject;
}

public class Joint : Component {
    public float breakForce = float.PositiveInfinity;
}

public class Rigidbody : Component {
    /// <summary>
    /// Only prints the force; the body does not move, unlike Unity, which pushes it away from the
    /// point.
    /// </summary>
    public void AddExplosionForce(float force, Vector3 position, float radius) => Engine.Log($"{gameObject.name} thrown by {force}");
}

public static class Physics {
    /// <summary>
    /// Tests only the distance from each active object's position, not the collider's shape as
    /// Unity does.
    /// </summary>
    public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
        Engine.objects.Where(g => g.activeInHierarchy && (layerMask & 1 << g.layer) != 0)
            .Select(g => g.GetComponent<Collider>())
            .Where(c => c != null && (c.transform.position - position).magnitude <= radius).ToArray();
}
