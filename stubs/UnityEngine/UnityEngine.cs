// Stands in for the Unity engine, which can't run here, with only the members that are called.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Num = System.Numerics;

namespace UnityEngine;

public class Object
{
    public string name;

    public static GameObject Instantiate(GameObject original)
    {
        // Unlike Unity, which clones every component and the full transform, this copy gets only
        // the name with "(Clone)" added and the position.
        var copy = new GameObject(original.name + "(Clone)");
        copy.transform.position = original.transform.position;
        return copy;
    }

    public static void Destroy(GameObject obj)
    {
        // Here the object is removed at once and OnDestroy runs on each component immediately,
        // whereas Unity defers destruction to the end of the frame.
        Engine.Scene.Remove(obj);
        obj.components.ForEach(c => Engine.Send(c, "OnDestroy"));
    }

    public static T[] FindObjectsOfType<T>() =>
        Engine.Scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>()).ToArray();
}

public class GameObject : Object
{
    internal readonly List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.Scene.Add(this);
    }

    public Transform transform { get; }
    public bool activeSelf { get; private set; } = true;

    /// <summary>
    /// Only the flag changes here; Unity would also call OnDisable or OnEnable on the object's
    /// scripts.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public static GameObject Find(string name) => Engine.Scene.FirstOrDefault(g => g.activeSelf && g.name == name);
}

public class Component : Object
{
    internal bool started;

    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    /// <summary>
    /// This calls the method only on this component and does nothing if it is missing; Unity sends
    /// to every script on the object and by default logs an error when none receives it.
    /// </summary>
    public void SendMessage(string methodName) => Engine.Send(this, methodName);
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(string methodName) => Engine.Run(this, (IEnumerator)Engine.Send(this, methodName));
}

public class Collider : Component { }

public class Material : Object { }

public class AudioClip : Object { }

public enum Space { World, Self }

public class Transform : Component
{
    private Num.Quaternion rotation = Num.Quaternion.Identity;

    public Vector3 position;
    public Vector3 forward => new(Num.Vector3.Transform(Num.Vector3.UnitZ, rotation));

    public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));

    public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
    {
        const float toRadians = MathF.PI / 180;
        var turn = Num.Quaternion.CreateFromYawPitchRoll(eulers.y * toRadians, eulers.x * toRadians, eulers.z * toRadians);
        rotation = relativeTo == Space.Self ? rotation * turn : turn * rotation;
    }
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    internal Vector3(Num.Vector3 v) : this(v.X, v.Y, v.Z) { }

    internal Num.Vector3 Numerics => new(x, y, z);

    public static Vector3 zero => default;

    public static Vector3 operator *(Vector3 v, float f) => new(v.Numerics * f);

    public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
}

public struct RaycastHit { public Collider collider; }

public static class Physics
{
    // Colliders are balls of radius 0.5; the one the ray starts in is passed over.
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
    {
        const float radius = 0.5f;
        var ray = Num.Vector3.Normalize(direction.Numerics);
        float nearest = float.MaxValue;
        hit = default;
        foreach (var collider in Object.FindObjectsOfType<Collider>())
        {
            var toCenter = collider.transform.position.Numerics - origin.Numerics;
            float along = Num.Vector3.Dot(toCenter, ray);
            if (toCenter.Length() > radius && along > 0 && along < nearest && (toCenter - along * ray).Length() <= radius)
            {
                nearest = along;
                hit.collider = collider;
            }
        }
        return hit.collider != null;
    }
}

public static class Time
{
    public static float deltaTime, time;
}

public class WaitForSeconds
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Random
{
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
}

public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

public class SerializeField : Attribute { }

public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }

public static class Engine
{
    public static readonly List<GameObject> Scene = new();
    private static readonly List<(Component owner, IEnumerator routine, float resumeAt)> routines = new();

    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        var live = Object.FindObjectsOfType<Component>();
        var fresh = live.Where(c => !c.started).ToList();
        fresh.ForEach(c => c.started = true);
        fresh.ForEach(c => Send(c, "OnEnable"));
        fresh.ForEach(c => Send(c, "Start"));
        Array.ForEach(live, c => Send(c, "Update"));
        foreach (var due in routines.Where(r => r.resumeAt <= Time.time).ToList())
        {
            routines.Remove(due);
            if (Scene.Contains(due.owner.gameObject))
            {
                Run(due.owner, due.routine);
            }
        }
    }

    internal static void Run(Component owner, IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }
    }

    internal static object Send(Component target, string methodName) =>
        target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);
}
