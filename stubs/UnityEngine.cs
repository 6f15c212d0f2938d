// A plain stand-in for the Unity engine, which can't be had here; it is not the engine. It holds
// only what the game's scripts and the start call, under Unity 4's names: the scene is a list of
// GameObjects, and Engine.Frame runs one frame. It draws nothing and plays no sound.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
        GameObject copy = ((GameObject)original).Copy();
        copy.transform.position = position;
        return copy;
    }

    public static void Destroy(Object obj) { ((GameObject)obj).destroyed = true; }

    public static Object[] FindObjectsOfType(Type type)
    {
        return GameObject.Scene().SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
    }

    public static void DontDestroyOnLoad(Object target) { ((GameObject)target).kept = true; }
}

public class GameObject : Object
{
    internal static List<GameObject> all = new List<GameObject>();
    internal List<Component> components = new List<Component>();
    internal bool destroyed, kept;
    /// <summary>
    /// A prefab, and its children, stay out of the scene until Instantiate copies them in.
    /// </summary>
    public bool prefab;
    public Transform transform;

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        all.Add(this);
    }

    internal bool InScene
    {
        get { return !destroyed && (transform.parent == null ? !prefab : transform.parent.gameObject.InScene); }
    }

    internal static List<GameObject> Scene() { return all.Where(g => g.InScene).ToList(); }

    /// <summary>
    /// Copies the components field by field, and the children.
    /// </summary>
    internal GameObject Copy()
    {
        GameObject copy = new GameObject(name);
        copy.transform.position = transform.position;
        foreach (Component c in components)
        {
            Component d = (Component)Activator.CreateInstance(c.GetType(), true);
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(d, f.GetValue(c));
            d.gameObject = copy;
            copy.components.Add(d);
        }
        foreach (Transform child in transform.children.ToList()) child.gameObject.Copy().transform.parent = copy.transform;
        return copy;
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

    public T GetComponentInChildren<T>()
    {
        T found = GetComponent<T>();
        foreach (Transform child in transform.children)
            if (found == null) found = child.gameObject.GetComponentInChildren<T>();
        return found;
    }

    public Animation animation { get { return GetComponent<Animation>(); } }

    /// <summary>
    /// Calls the method of that name, private ones too, on each component that has it.
    /// </summary>
    public void SendMessage(string methodName)
    {
        foreach (Component c in components.ToList()) c.Call(methodName);
    }
}

public class Component : Object
{
    internal bool started;
    public GameObject gameObject { get; internal set; }
    public Transform transform { get { return gameObject.transform; } }
    public Animation animation { get { return gameObject.animation; } }
    public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

    internal void Call(string method)
    {
        MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (m != null) m.Invoke(this, null);
    }
}

public class MonoBehaviour : Component { }

public class Transform : Component
{
    public Vector3 position;
    internal List<Transform> children = new List<Transform>();
    Transform parentTransform;

    public Transform parent
    {
        get { return parentTransform; }
        set
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = value;
            if (value != null) value.children.Add(this);
        }
    }

    public Transform FindChild(string path)
    {
        Transform found = this;
        foreach (string part in path.Split('/'))
            found = found == null ? null : found.children.FirstOrDefault(c => c.gameObject.name == part);
        return found;
    }
}

public class Camera : Component
{
    public Rect pixelRect;
}

public class Animation : Component
{
    /// <summary>
    /// The clip playing, "default" for Play(); null when stopped.
    /// </summary>
    public string playing;
    public void Play(string animation = "default") { playing = animation; }
    public void Stop() { playing = null; }
}

public class AudioClip : Object { }

public class AudioSource : Component
{
    public AudioClip clip;
    public float pitch = 1f;
    public bool isPlaying;
    float sourceVolume = 1f;
    public float volume
    {
        get { return sourceVolume; }
        set { sourceVolume = Math.Clamp(value, 0f, 1f); }
    }
    public void PlayDelayed(float delay) { isPlaying = true; }
}

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
}

public struct Vector3
{
    public static readonly Vector3 zero = new Vector3();
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
}

/// <summary>
/// Rotation is not kept: nothing here turns.
/// </summary>
public struct Quaternion
{
    public Quaternion(float x, float y, float z, float w) { }
}

public struct Rect
{
    public float x, y, width, height;
    public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    public bool Contains(Vector2 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
}

public static class Random
{
    static System.Random random = new System.Random();
    public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
}

public static class Time
{
    public static float time { get; internal set; }
    public static float deltaTime { get; internal set; }
}

public static class Mathf
{
    public static float MoveTowards(float current, float target, float maxDelta)
    {
        return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
    }
}

public enum KeyCode { Escape }

public struct Touch
{
    public int fingerId;
    public Vector2 position;
}

/// <summary>
/// The start and the tests set the input: touches stay until changed, keyDown lasts one frame.
/// </summary>
public static class Input
{
    public static Touch[] touches = new Touch[0];
    public static KeyCode? keyDown;
    public static int touchCount { get { return touches.Length; } }
    public static bool GetKeyDown(KeyCode key) { return keyDown == key; }
}

public static class Application
{
    public static string loadedLevelName = "";
    public static bool quitCalled;
    public static void Quit() { quitCalled = true; }

    /// <summary>
    /// Destroys every object not kept by DontDestroyOnLoad; the start builds the new scene.
    /// </summary>
    public static void LoadLevel(string name)
    {
        foreach (GameObject g in GameObject.all)
            if (g.transform.parent == null && !g.kept) g.destroyed = true;
        loadedLevelName = name;
    }
}

public static class Engine
{
    /// <summary>
    /// One frame as Unity runs it: Start once for each script not started yet, then Update for
    /// each, then time moves on.
    /// </summary>
    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        List<MonoBehaviour> scripts = GameObject.Scene().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
        foreach (MonoBehaviour s in scripts.Where(s => !s.started))
        {
            s.started = true;
            if (s.gameObject.InScene) s.Call("Start");
        }
        foreach (MonoBehaviour s in scripts)
            if (s.gameObject.InScene) s.Call("Update");
        Time.time += deltaTime;
        Input.keyDown = null;
    }

    /// <summary>
    /// Empties the scene and sets time, input and the application back, for the tests.
    /// </summary>
    public static void Reset()
    {
        GameObject.all.Clear();
        Time.time = 0f;
        Input.touches = new Touch[0];
        Input.keyDown = null;
        Application.loadedLevelName = "";
        Application.quitCalled = false;
    }
}
