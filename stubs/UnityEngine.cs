// A plain stand-in for the Unity engine: only the members that src/ calls, and the frame loop
// (Engine.Step) that a host drives in Unity's place. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;


public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 up => new(0, 1, 0);
    public static Vector3 down => new(0, -1, 0);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator /(Vector3 a, float d) => new(a.x / d, a.y / d, a.z / d);
}

// Holds the Euler angles only.
public struct Quaternion {
    public Vector3 eulerAngles;
    public static Quaternion identity => new();
    public static Quaternion Euler(Vector3 euler) => new() { eulerAngles = euler };
}

public struct Color {
    public float r, g, b, a;
    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
}

public static class Random {
    static readonly System.Random random = new();
    /// <summary>
    /// NextDouble never returns 1, unlike Unity's Random.value, whose range includes 1.
    /// </summary>
    public static float value => (float)random.NextDouble();
}

public static class Time {
    public static float deltaTime { get; internal set; }
    public static float time { get; internal set; }
}

public enum KeyCode { A, S, J, K }

public static class Input {
    // The keys that went down this frame; the host adds them before Engine.Step.
    public static readonly HashSet<KeyCode> down = new();
    public static bool GetKeyDown(KeyCode key) => down.Contains(key);
}

public static class Application {
    public static bool hasQuit { get; private set; }
    public static void Quit() { hasQuit = true; }
}

public static class RenderSettings {
    public static Material skybox;
}

public class WaitForSeconds {
    internal float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public class Object {
    public string name;

    public static void Destroy(GameObject obj, float t = 0) {
        // A repeated call never puts the destruction off.
        float at = Time.time + t;
        if (!Engine.destroyAt.TryGetValue(obj, out float old) || at < old) Engine.destroyAt[obj] = at;
    }

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
        var clone = new GameObject(original.name);
        clone.components = original.components.ConvertAll(c => c.CloneTo(clone));
        clone.transform.position = position;
        clone.transform.rotation = rotation;
        return clone;
    }
}

public class Material : Object {
    readonly Dictionary<string, float> floats = new();
    public void SetFloat(string name, float value) { floats[name] = value; }
    public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0;
}

public class GameObject : Object {
    internal List<Component> components = new();
    public bool activeSelf { get; private set; } = true;

    // Like Unity's, a new object belongs to the loaded scene.
    public GameObject(string name) {
        this.name = name;
        AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public Transform transform => GetComponent<Transform>();
    public void SetActive(bool value) { activeSelf = value; }
    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new() {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }
}

public class Component : Object {
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

    // Copies every field value, as Instantiate does.
    internal Component CloneTo(GameObject owner) {
        var clone = (Component)MemberwiseClone();
        clone.gameObject = owner;
        return clone;
    }
}

public class Transform : Component {
    public Vector3 position;
    public Quaternion rotation;
    public void Rotate(Vector3 eulers) { rotation.eulerAngles = rotation.eulerAngles + eulers; }
}

public class Collider : Component {
    // Colliders touch when their centres are closer than the sum of their radii.
    public float radius = 0.5f;
}

public class Animator : Component {
    readonly Dictionary<string, bool> bools = new();
    public void SetBool(string name, bool value) { bools[name] = value; }
    public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
}

public class ParticleSystem : Component {
    Color color;
    public MainModule main => new() { system = this };

    public struct MainModule {
        internal ParticleSystem system;
        public Color startColor { get => system.color; set => system.color = value; }
    }
}

public class MonoBehaviour : Component {
    internal bool awoken, started;

    public void StartCoroutine(IEnumerator routine) { Engine.Resume(this, routine); }

    // Calls the message by name, public or not, as Unity does.
    internal void Send(string message, params object[] args) {
        GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }
}

// The host's side of the stand-in: the loaded scene's objects and one frame of the loop.
public static class Engine {
    public static readonly List<GameObject> objects = new();
    internal static readonly Dictionary<GameObject, float> destroyAt = new();
    static readonly List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new();
    static readonly HashSet<(Collider, Collider)> touching = new();

    internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
        // A routine started in Awake, Start or Update whose first yield is not a WaitForSeconds is
        // due at once and resumes later in that same Step, while Unity waits for the next frame.
        if (routine.MoveNext()) routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
    }

    internal static void Clear() {
        objects.Clear();
        destroyAt.Clear();
        routines.Clear();
        touching.Clear();
    }

    static List<T> Live<T>() where T : Component =>
        objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();

    public static void Step(float deltaTime) {
        SceneManagement.SceneManager.LoadPending();
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        // Awake is sent only at the next Step, unlike Unity, which calls it as the object is
        // loaded or instantiated.
        foreach (var b in Live<MonoBehaviour>().Where(b => !b.awoken)) { b.awoken = true; b.Send("Awake"); }
        foreach (var b in Live<MonoBehaviour>().Where(b => !b.started)) { b.started = true; b.Send("Start"); }
        foreach (var b in Live<MonoBehaviour>()) if (b.gameObject.activeSelf) b.Send("Update");
        foreach (var r in routines.ToList()) {
            // Only removal from the scene stops a routine here; Unity also stops it when its
            // object is deactivated.
            if (!objects.Contains(r.owner.gameObject)) routines.Remove(r);
            else if (r.at <= Time.time) { routines.Remove(r); Resume(r.owner, r.routine); }
        }
        var colliders = Live<Collider>();
        for (int i = 0; i < colliders.Count; i++) for (int j = i + 1; j < colliders.Count; j++) {
            Collider a = colliders[i], b = colliders[j];
            var d = a.transform.position - b.transform.position;
            if (Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z) >= a.radius + b.radius) touching.Remove((a, b));
            else if (touching.Add((a, b))) {
                foreach (var m in a.gameObject.components.OfType<MonoBehaviour>()) m.Send("OnTriggerEnter", b);
                foreach (var m in b.gameObject.components.OfType<MonoBehaviour>()) m.Send("OnTriggerEnter", a);
            }
        }
        foreach (var due in destroyAt.Where(d => d.Value <= Time.time).ToList()) {
            // No OnDestroy is sent here, unlike Unity.
            objects.Remove(due.Key);
            destroyAt.Remove(due.Key);
        }
        Input.down.Clear();
    }
}
