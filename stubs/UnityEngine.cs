// Stand-in for Unity's engine, not the real one: the members the scripts call, behaving as Unity does,
// and the host's entry points. No physics: the host sends trigger and collision messages itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    internal static readonly List<GameObject> scene = new();
    internal static readonly List<(MonoBehaviour owner, IEnumerator routine, double wake)> routines = new();
    static readonly string[] messages = { "Awake", "Start", "Update" };

    // One frame: Awake once for every behaviour on an active object, then Start once while
    // enabled, then Update while enabled; then the coroutines whose wait has elapsed.
    public static void RunFrame(float seconds)
    {
        Time.deltaTime = seconds;
        Time.now += seconds;
        Time.frame++;
        for (int stage = 0; stage < 3; stage++)
            foreach (var behaviour in scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
                if (behaviour.stage == stage && (stage == 0 || behaviour.enabled) && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.stage = Math.Min(stage + 1, 2);
                    behaviour.Call(messages[stage]);
                }
        foreach (var r in routines.ToList())
            if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy)
                routines.Remove(r);
            else if (Time.now >= r.wake)
            {
                routines.Remove(r);
                r.owner.StartCoroutine(r.routine);
            }
    }

    // Loading a scene destroys every object but those marked with DontDestroyOnLoad.
    public static void LoadScene()
    {
        foreach (var g in scene.Where(g => !g.kept).ToList())
            Object.Destroy(g);
    }
}

public class Object
{
    internal bool destroyed;
    public string name;

    // A destroyed object compares equal to null, as in Unity.
    public static bool operator ==(Object a, Object b) =>
        a is null || b is null ? (a is null || a.destroyed) && (b is null || b.destroyed) : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);

    /// <summary>
    /// Only a GameObject original is cloned here; Unity's Instantiate also takes a component,
    /// clones that component's whole object and returns the matching component.
    /// </summary>
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
        (T)(Object)(original as GameObject).Clone(position, rotation);

    /// <summary>
    /// Destruction is immediate here and leaves children in the scene; Unity delays Destroy until
    /// after the current frame's updates and destroys an object's children with it.
    /// </summary>
    public static void Destroy(Object obj)
    {
        obj.destroyed = true;
        if (obj is Component component)
            component.gameObject.components.Remove(component);
        if (obj is GameObject g)
        {
            Engine.scene.Remove(g);
            g.components.ForEach(c => c.destroyed = true);
        }
    }

    public static void DontDestroyOnLoad(Object target) =>
        ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
}

public class GameObject : Object
{
    internal readonly List<Component> components = new();
    internal bool kept;
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;
    public Transform transform { get; }

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        Engine.scene.Add(this);
    }

    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    /// <summary>
    /// Only a flag here, with effects seen at the next RunFrame; Unity runs Awake on a first
    /// activation and calls OnEnable or OnDisable at once.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    /// <summary>
    /// A message nobody handles is dropped silently here, whereas Unity's SendMessage by default
    /// logs an error when no component has the method.
    /// </summary>
    public void SendMessage(string methodName, object value)
    {
        foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
            behaviour.Call(methodName, value);
    }

    // A clone at the root with copies of the components, each starting fresh.
    internal GameObject Clone(Vector3 position, Quaternion rotation)
    {
        var clone = new GameObject(name + "(Clone)") { tag = tag, activeSelf = activeSelf };
        clone.transform.position = position;
        clone.transform.rotation = rotation;
        foreach (var component in components)
            clone.components.Add(component.CloneTo(clone));
        return clone;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    internal Component CloneTo(GameObject owner)
    {
        var copy = (Component)MemberwiseClone();
        copy.gameObject = owner;
        if (copy is MonoBehaviour behaviour)
            behaviour.stage = 0;
        return copy;
    }
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    // 0: not awake yet, 1: awake, not started, 2: started.
    internal int stage;

    // Runs the routine at once up to its first yield, then as its waits elapse.
    public void StartCoroutine(IEnumerator routine)
    {
        // Each yield must be a WaitForSeconds here; Unity also accepts null and other yield
        // instructions, and returns a Coroutine handle.
        if (routine.MoveNext())
            Engine.routines.Add((this, routine, Time.now + ((WaitForSeconds)routine.Current).seconds));
    }

    public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == this);

    internal void Call(string method, params object[] args) =>
        GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
}

public class Transform : Component
{
    Vector3 localPosition;
    Quaternion localRotation = Quaternion.identity;

    public Transform parent { get; private set; }

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
        set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
    }

    public Quaternion rotation
    {
        get => parent == null ? localRotation : parent.rotation * localRotation;
        set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
    }

    public Vector3 forward => rotation * Vector3.forward;

    // Keeps the world pose; null returns to the root.
    public void SetParent(Transform newParent)
    {
        var (worldPosition, worldRotation) = (position, rotation);
        parent = newParent;
        position = worldPosition;
        rotation = worldRotation;
    }

    public void Rotate(Vector3 axis, float angle) => localRotation *= Quaternion.AngleAxis(angle, axis);
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 up => new(0, 1, 0);
    public static Vector3 forward => new(0, 0, 1);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);

    internal static Vector3 Cross(Vector3 a, Vector3 b) =>
        new(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Quaternion
{
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);

    public static Quaternion identity => new(0, 0, 0, 1);

    public static Quaternion AngleAxis(float angle, Vector3 axis)
    {
        double half = angle * Math.PI / 360;
        float s = (float)(Math.Sin(half) / Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z));
        return new(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
    }

    // Turns about world up toward the direction, then tilts to it: forward maps onto it, up stays upward.
    public static Quaternion LookRotation(Vector3 forward) =>
        AngleAxis((float)(Math.Atan2(forward.x, forward.z) * 180 / Math.PI), Vector3.up) *
        AngleAxis((float)(Math.Atan2(-forward.y, Math.Sqrt(forward.x * forward.x + forward.z * forward.z)) * 180 / Math.PI), new Vector3(1, 0, 0));

    internal static Quaternion Inverse(Quaternion q) => new(-q.x, -q.y, -q.z, q.w);

    public static Quaternion operator *(Quaternion a, Quaternion b) => new(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
        a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var u = new Vector3(q.x, q.y, q.z);
        var t = Vector3.Cross(u, v) * 2;
        return v + t * q.w + Vector3.Cross(u, t);
    }
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);

    public static Color blue => new(0, 0, 1, 1);
    public static Color red => new(1, 0, 0, 1);

    public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
}

public static class Time
{
    public static float deltaTime { get; internal set; }
    internal static double now;
    internal static int frame;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Random
{
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
}

public class WaitForSeconds
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class HideInInspector : Attribute { }

public class Camera : Behaviour
{
    public static Camera main => Engine.scene.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
        .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
}

public class Rigidbody : Component
{
    public Vector3 velocity;

    // ForceMode.Force over one physics step of 0.02 s on a mass of 1.
    public void AddForce(Vector3 force) => velocity += force * 0.02f;
}

public class Animator : Behaviour
{
    public float speed = 1;
    public string playing;
    public float normalizedTime;

    public void Play(string stateName, int layer, float normalizedTime) =>
        (playing, this.normalizedTime) = (stateName, normalizedTime);
}

public class Animation : Behaviour { }

public class AudioSource : Behaviour
{
    public bool isPlaying { get; private set; }

    public void Play() => isPlaying = true;

    public void Pause() => isPlaying = false;
}

public class Light : Behaviour
{
    public Color color;
}

public class Material : Object { }

public class MeshRenderer : Component
{
    public Material material;
}

public class Collider : Component { }

public class Collision
{
    public Collision(GameObject other) => gameObject = other;

    public GameObject gameObject { get; }
}
