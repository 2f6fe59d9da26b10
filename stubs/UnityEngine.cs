// Stand-in for the Unity engine, with a simulated clock. It is the program's screen: what a player
// would see, and what is saved, is logged.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    // A copy holding copies of the original's components; their references to the original's parts
    // point at the copies.
    public static GameObject Instantiate(GameObject original)
    {
        Dictionary<Object, Object> copies = new();
        var copy = (GameObject)(copies[original] = original.Shallow());
        copy.name += "(Clone)";
        copy.components = original.components.Select(c => (Component)(copies[c] = c.Shallow())).ToList();
        Engine.objects.Add(copy);
        foreach (Component c in copy.components)
        {
            for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Engine.Members))
                    if (f.GetValue(c) is Object o && copies.ContainsKey(o)) f.SetValue(c, copies[o]);
            Engine.Register(c);
        }
        return copy;
    }

    internal Object Shallow() => (Object)MemberwiseClone();
}

public class GameObject : Object
{
    internal List<Component> components = new();
    public bool activeSelf { get; private set; } = true;
    public Transform transform => GetComponent<Transform>();

    public GameObject(string name)
    {
        this.name = name;
        Engine.objects.Add(this);
        AddComponent<Transform>();
    }

    /// <summary>
    /// Finds inactive objects too and returns the first match added; Unity's GameObject.Find
    /// returns only active objects.
    /// </summary>
    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

    public void SetActive(bool value)
    {
        if (activeSelf != value) Debug.Log(name + (value ? " shown" : " hidden"));
        activeSelf = value;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new() { gameObject = this };
        components.Add(component);
        Engine.Register(component);
        return component;
    }

    /// <summary>
    /// A component without the method is skipped silently; by default, Unity's SendMessage logs an
    /// error when no component receives it.
    /// </summary>
    public void SendMessage(string methodName, object value) => components.ToList().ForEach(c => Engine.Call(c, methodName, value));
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    public Vector3 position, localScale = Vector3.one;
    /// <summary>
    /// Here rotation starts as all zeros, while a Unity transform starts at the identity rotation
    /// (w = 1).
    /// </summary>
    public Quaternion rotation;
}

public class MonoBehaviour : Component
{
    public Coroutine StartCoroutine(IEnumerator routine)
    {
        Coroutine coroutine = new() { routine = routine };
        coroutine.Step();
        if (!coroutine.done) Engine.coroutines.Add(coroutine);
        return coroutine;
    }
}

public class Renderer : Component
{
    Material shown;
    /// <summary>
    /// The getter returns the assigned material itself, whereas Unity's Renderer.material gives an
    /// instanced copy.
    /// </summary>
    public Material material { get => shown; set => Debug.Log(gameObject.name + " material " + (shown = value).name); }
}

public class MeshFilter : Component
{
    public Mesh sharedMesh;
    /// <summary>
    /// The getter returns sharedMesh itself, whereas Unity's MeshFilter.mesh makes and returns a
    /// copy of it.
    /// </summary>
    public Mesh mesh { get => sharedMesh; set => Debug.Log(gameObject.name + " mesh " + (sharedMesh = value).name); }
}

public class CanvasGroup : Component { public float alpha; }

public class Material : Object { }

public class Mesh : Object { }

public struct Vector3
{
    public float x, y, z;
    public static Vector3 one => new() { x = 1f, y = 1f, z = 1f };
    public static Vector3 zero => new();
}

public struct Quaternion { public float x, y, z, w; }

public class SerializeField : Attribute { }

public static class Debug
{
    public static void Log(object message) => Console.WriteLine($"{Time.realtimeSinceStartup,7:0.000}  {message}");
}

public static class Time
{
    static float scale = 1f;
    public static float realtimeSinceStartup, time;
    /// <summary>
    /// Here each frame advances a fixed 1/60 s; in Unity this is the real time the last frame took.
    /// </summary>
    public static float unscaledDeltaTime => 1f / 60f;

    public static float timeScale
    {
        get => scale;
        set { if (scale != value) Debug.Log("timeScale " + value); scale = value; }
    }
}

public static class Application
{
    public static string loadedLevelName = "";
    public static void LoadLevelAsync(string levelName) => Engine.levelToLoad = levelName;
}

// Kept from launch to launch in a key=value file.
public static class PlayerPrefs
{
    const string Path = "PlayerPrefs.txt";
    static readonly Dictionary<string, string> values = !File.Exists(Path) ? new()
        : File.ReadLines(Path).Where(l => l.Contains('=')).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]);

    public static bool HasKey(string key) => values.ContainsKey(key);
    public static string GetString(string key) => values.GetValueOrDefault(key, "");
    public static int GetInt(string key) => int.TryParse(GetString(key), out int value) ? value : 0;
    public static void SetInt(string key, int value) => SetString(key, value.ToString());

    /// <summary>
    /// Writes the whole file on every set; Unity keeps changes in memory until PlayerPrefs.Save is
    /// called or the application quits.
    /// </summary>
    public static void SetString(string key, string value)
    {
        values[key] = value;
        File.WriteAllLines(Path, values.Select(p => p.Key + "=" + p.Value));
        Debug.Log("Saved " + key + " = " + value);
    }

    public static void DeleteAll()
    {
        values.Clear();
        File.Delete(Path);
    }
}

public class WaitForSeconds(float seconds)
{
    internal readonly float seconds = seconds;
}

public class WaitForEndOfFrame { }

public class Coroutine
{
    internal IEnumerator routine;
    internal Func<bool> ready;
    internal bool done;

    // Waits scaled seconds, a started coroutine's end, or else one frame.
    internal void Step()
    {
        done = !routine.MoveNext();
        object waitFor = routine.Current;
        int frame = Engine.frame;
        float end = Time.time + ((waitFor as WaitForSeconds)?.seconds ?? 0f);
        ready = () => waitFor is WaitForSeconds ? Time.time >= end : waitFor is Coroutine inner ? inner.done : Engine.frame > frame;
    }
}

// The host's side.
public static class Engine
{
    internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
    public static Action<string> BuildScene;
    internal static List<GameObject> objects = new();
    internal static List<Coroutine> coroutines = new();
    static List<Component> starting = new();
    internal static string levelToLoad;
    internal static int frame;

    internal static void Register(Component component)
    {
        Call(component, "Awake", null);
        starting.Add(component);
    }

    // Calls a public or private method of the class or a base class.
    internal static void Call(object target, string name, object value)
    {
        MethodInfo method = null;
        for (Type t = target.GetType(); method == null && t != null; t = t.BaseType) method = t.GetMethod(name, Members);
        method?.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
    }

    // Start for new components, a step of each waiting coroutine, then the clock.
    public static void Frame()
    {
        Component[] newComponents = starting.ToArray();
        starting.Clear();
        foreach (Component component in newComponents) Call(component, "Start", null);
        foreach (Coroutine coroutine in coroutines.ToArray())
            if (coroutine.ready()) coroutine.Step();
        coroutines.RemoveAll(c => c.done);
        frame++;
        Time.realtimeSinceStartup += Time.unscaledDeltaTime;
        Time.time += Time.unscaledDeltaTime * Time.timeScale;
        if (levelToLoad == null) return;
        // Drops the scene's objects and coroutines; the host builds the next.
        objects.Clear();
        coroutines.Clear();
        starting.Clear();
        Application.loadedLevelName = levelToLoad;
        levelToLoad = null;
        Debug.Log("Level " + Application.loadedLevelName + " loaded");
        BuildScene(Application.loadedLevelName);
    }

    // Runs frames until idle, for at most 60 simulated seconds.
    public static void RunUntilIdle()
    {
        float end = Time.realtimeSinceStartup + 60f;
        while ((coroutines.Count > 0 || starting.Count > 0 || levelToLoad != null) && Time.realtimeSinceStartup < end) Frame();
    }
}
