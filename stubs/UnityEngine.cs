// Stands in for the Unity engine: only the members this project calls. Engine plays the engine's part.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class GameObject {
    internal static List<GameObject> all = new();
    internal List<Component> components = new();
    public string name, tag;
    public bool activeSelf { get; private set; } = true;
    public Transform transform;
    public GameObject(string name) { this.name = name; all.Add(this); transform = AddComponent<Transform>(); }
    public static GameObject Find(string name) => all.FirstOrDefault(g => g.activeSelf && g.name == name);
    public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
    public T GetComponentInChildren<T>() where T : Component => GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
    public bool CompareTag(string tag) => this.tag == tag;
    /// <summary>
    /// Only sets the flag, while Unity's SetActive also calls OnEnable or OnDisable on the object's
    /// scripts.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
}

public class Component {
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
}

public class Transform : Component {
    internal List<Transform> children = new();
    /// <summary>
    /// Matches only a direct child's exact name, while Unity's Transform.Find also takes
    /// slash-separated paths.
    /// </summary>
    public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
    /// <summary>
    /// Only appends to the new parent's children: it neither removes the transform from an earlier
    /// parent nor accepts null, while Unity moves the transform and treats null as the scene root.
    /// </summary>
    public void SetParent(Transform parent) => parent.children.Add(this);
}

public class MonoBehaviour : Component {
    internal bool started;
    internal List<(IEnumerator routine, float at)> routines = new();
    internal void Step(IEnumerator routine) { if (routine.MoveNext()) routines.Add((routine, Engine.time + (routine.Current is WaitForSeconds w ? w.seconds : 0))); }
    public void StartCoroutine(IEnumerator routine) => Step(routine);
    public void StopAllCoroutines() => routines.Clear();
}

public class WaitForSeconds {
    internal float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class Animator : Component {
    Dictionary<string, int> integers = new();
    public void SetInteger(string name, int value) => integers[name] = value;
    public int GetInteger(string name) => integers.GetValueOrDefault(name);
}

public struct Color32 {
    public byte r, g, b, a;
    public Color32(byte r, byte g, byte b, byte a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
}

public class SpriteRenderer : Component {
    public Color32 color = new Color32(255, 255, 255, 255);
}

public class Collider2D : Component {
    public bool enabled = true;
}

public class BoxCollider2D : Collider2D { }

public static class Debug {
    public static void Log(object message) => System.Console.WriteLine(message);
}

// The device's part: the buttons held now.
public static class Input {
    public static HashSet<string> held = new();
    public static bool GetButton(string name) => held.Contains(name);
}

// The engine's part: frames, touches, and a fresh start.
public static class Engine {
    internal static float time;

    public static void Frame(float deltaTime) {
        time += deltaTime;
        var live = GameObject.all.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        foreach (var b in live.Where(b => !b.started)) { b.started = true; Call(b, "Start"); }
        foreach (var b in live) Call(b, "Update");
        foreach (var b in live) foreach (var r in b.routines.Where(r => r.at <= time).ToList()) if (b.routines.Remove(r)) b.Step(r.routine);
    }

    public static void Touch(GameObject a, GameObject b, bool enter) {
        foreach (var (self, other) in new[] { (a, b), (b, a) })
            if (self.activeSelf) foreach (var c in self.components.OfType<MonoBehaviour>()) Call(c, enter ? "OnTriggerEnter2D" : "OnTriggerExit2D", other.GetComponent<Collider2D>());
    }

    public static void Clear() { GameObject.all.Clear(); Input.held.Clear(); time = 0; }

    static void Call(MonoBehaviour b, string method, params object[] args) => b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
}
