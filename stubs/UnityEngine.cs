// Stand-in for the Unity engine: only the members that src/ calls, and the player loop the host runs.
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine;

public enum KeyCode { Alpha1, Alpha2, LeftArrow, RightArrow }
public enum Space { World }

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static implicit operator N.Vector3(Vector3 v) => new(v.x, v.y, v.z);
    public static implicit operator Vector3(N.Vector3 v) => new(v.X, v.Y, v.Z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static float Distance(Vector3 a, Vector3 b) => N.Vector3.Distance(a, b);
    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        float distance = Distance(current, target);
        return distance <= maxDistanceDelta ? target : N.Vector3.Lerp(current, target, maxDistanceDelta / distance);
    }
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Quaternion
{
    internal N.Quaternion q;
    public static readonly Quaternion identity = new() { q = N.Quaternion.Identity };

    // In degrees; 0 when the two differ only by float rounding.
    public static float Angle(Quaternion a, Quaternion b)
    {
        float dot = Math.Min(Math.Abs(N.Quaternion.Dot(a.q, b.q)), 1);
        return dot > 1 - 1e-6f ? 0 : 2 * MathF.Acos(dot) * 180 / MathF.PI;
    }
    public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
    {
        float angle = Angle(from, to);
        return angle > maxDegreesDelta ? new() { q = N.Quaternion.Slerp(from.q, to.q, maxDegreesDelta / angle) } : to;
    }
    public override string ToString() => $"({q.X:F3}, {q.Y:F3}, {q.Z:F3}, {q.W:F3})";
}

public class Component
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
    public void Translate(Vector3 translation, Space relativeTo) => position += translation;
    public void Rotate(float x, float y, float z) =>
        rotation = new() { q = rotation.q * N.Quaternion.CreateFromYawPitchRoll(y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180) };
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool started;
    internal void Send(string message) =>
        GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
}

public class Camera : Behaviour
{
    /// <summary>
    /// This is a field that the host assigns. In Unity, Camera.main is a read-only property that
    /// finds the enabled camera tagged MainCamera.
    /// </summary>
    public static Camera main;
    // The screen is 800 x 600 pixels.
    public Vector3 ScreenToViewportPoint(Vector3 position) => new(position.x / 800, position.y / 600, position.z);
}

public class GameObject
{
    internal static readonly List<GameObject> all = new();
    internal readonly List<Component> components = new();
    public readonly Transform transform;
    public bool activeSelf = true;

    public GameObject()
    {
        transform = AddComponent<Transform>();
        all.Add(this);
    }
    /// <summary>
    /// This only sets the flag; unlike Unity, no OnEnable or OnDisable message is sent.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
}

public static class Input
{
    static readonly HashSet<KeyCode> pressed = new();
    static bool held, wentDown;
    public static Vector3 mousePosition;
    public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
    public static bool GetMouseButton(int button) => button == 0 && held;
    public static bool GetMouseButtonDown(int button) => button == 0 && wentDown;

    public static void Press(KeyCode key) => pressed.Add(key);
    public static void SetMouseButton(bool down)
    {
        wentDown |= down && !held;
        held = down;
    }
    internal static void EndFrame()
    {
        pressed.Clear();
        wentDown = false;
    }
}

public static class Time
{
    public static float deltaTime;
}

public static class Debug
{
    /// <summary>
    /// Prints to the console, where Unity writes to its own log.
    /// </summary>
    public static void Log(object message) => Console.WriteLine(message);
}

// The host's side: empties the scene and plays it frame by frame.
public static class PlayerLoop
{
    public static void Clear() => GameObject.all.Clear();

    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        var live = GameObject.all.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => s.enabled).ToList();
        // Only Start and Update are ever sent; Unity also sends Awake and OnEnable, which this
        // loop never calls.
        foreach (var script in live.Where(s => !s.started))
        {
            script.started = true;
            script.Send("Start");
        }
        foreach (var script in live) script.Send("Update");
        Input.EndFrame();
    }
}
