// A plain stand-in for the Unity engine, which hosts src/ and is not rebuilt here: only the members
// that src/ and example/ call, doing plain work, with no physics simulation and no rendering.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

#pragma warning disable CS0660, CS0661
public class Object
{
    static readonly List<Object> loaded = [];
    bool unloaded;

    protected Object() => loaded.Add(this);

    // An object of a scene that was unloaded compares equal to null, as in the engine.
    public static bool operator ==(Object a, Object b)
    {
        bool aGone = a is null || a.unloaded, bGone = b is null || b.unloaded;
        return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b) => !(a == b);

    /// <summary>
    /// Unity's FindObjectsOfType skips objects on inactive GameObjects by default; this one returns
    /// every loaded object of the type, inactive ones included.
    /// </summary>
    public static T[] FindObjectsOfType<T>() where T : Object => loaded.OfType<T>().ToArray();

    internal static void UnloadAll()
    {
        loaded.ForEach(o => o.unloaded = true);
        loaded.Clear();
    }
}

public class GameObject : Object
{
    public string name;
    public string tag = "Untagged";
    public int layer;
    readonly List<Component> components = [];

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
    }

    public bool activeSelf { get; private set; } = true;
    public Transform transform { get; }
    public GameObject gameObject => this;

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        // Unity calls Awake and OnEnable on a script added to an active object at once; this stub
        // calls nothing, so those come only from messages the host sends.
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public static GameObject Find(string name) => First(g => g.name == name);
    public static GameObject FindGameObjectWithTag(string tag) => First(g => g.tag == tag);

    static GameObject First(Func<GameObject, bool> match) => FindObjectsOfType<GameObject>().FirstOrDefault(g => g.activeSelf && match(g));

    public void SendMessage(string methodName, object value = null)
    {
        foreach (Component component in components)
        {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // A message that no component has a method for is dropped silently here, whereas Unity
            // reports an error for a missing receiver.
            method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public bool CompareTag(string tag) => gameObject.tag == tag;
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;
}

public enum ForceMode2D
{
    Impulse = 1
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float gravityScale = 1;
    public bool isKinematic;

    // With a mass of 1, an impulse adds itself to the velocity.
    public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force;
}

public class Collider2D : Behaviour
{
    public bool isTrigger;
}

public class BoxCollider2D : Collider2D
{
    public Vector2 size = new Vector2(1, 1);
}

public struct LayerMask
{
    public int value;
    public static implicit operator int(LayerMask mask) => mask.value;
    public static implicit operator LayerMask(int value) => new LayerMask { value = value };
}

public struct RaycastHit2D
{
    public Collider2D collider;
    public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
}

/// <summary>
/// Raycast gives the first matching box in creation order, not the nearest hit as Unity does, and
/// sees no collider shape but BoxCollider2D.
/// </summary>
public static class Physics2D
{
    // Hits an enabled box of an active object on a layer of the mask that the segment crosses.
    public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) => new RaycastHit2D
    {
        collider = Object.FindObjectsOfType<BoxCollider2D>().FirstOrDefault(box => box.enabled && box.gameObject.activeSelf
            && (layerMask & 1 << box.gameObject.layer) != 0 && Crosses(origin - box.transform.position, direction.normalized * distance, box.size * 0.5f))
    };

    // Slab test of start + step * [0, 1] against a box around 0; a step of 0 gives infinities.
    static bool Crosses(Vector2 start, Vector2 step, Vector2 half)
    {
        float ax = (-half.x - start.x) / step.x, bx = (half.x - start.x) / step.x;
        float ay = (-half.y - start.y) / step.y, by = (half.y - start.y) / step.y;
        return Math.Max(0, Math.Max(Math.Min(ax, bx), Math.Min(ay, by))) <= Math.Min(1, Math.Min(Math.Max(ax, bx), Math.Max(ay, by)));
    }
}

public enum KeyCode
{
    Space, Escape, LeftArrow, RightArrow
}

public static class Input
{
    static HashSet<KeyCode> held = [], pressed = [];

    // The keys held in this frame, from the host; those not held in the one before are pressed.
    public static void SetKeys(KeyCode[] keys)
    {
        pressed = [.. keys.Except(held)];
        held = [.. keys];
    }

    public static bool GetKey(KeyCode key) => held.Contains(key);
    public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);

    // The "Horizontal" axis, from the arrow keys.
    public static float GetAxisRaw(string axisName) => (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0);
}

public static class Time
{
    public static float time;
    public static float timeScale = 1;
    public static float fixedDeltaTime = 0.02f;
}

public static class Mathf
{
    public static float Abs(float f) => Math.Abs(f);
}

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y) => (this.x, this.y) = (x, y);

    public static Vector2 up => new Vector2(0, 1);
    public static Vector2 down => new Vector2(0, -1);
    public Vector2 normalized => ((Vector3)this).normalized;

    public static float Distance(Vector2 a, Vector2 b) => ((Vector3)a - b).magnitude;

    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

    public override string ToString() => $"({x:0.##}, {y:0.##})";
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 down => new Vector3(0, -1, 0);

    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

    public Vector3 normalized => magnitude is float length && length > 1e-5f ? new Vector3(x / length, y / length, z / length) : new Vector3();

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
}

public struct Quaternion
{
    public Vector3 eulerAngles;
    public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
}

public struct Color
{
    public float r, g, b, a;
    public static Color red => new Color { r = 1, a = 1 };
}

// The editor's scene view is not rebuilt, so nothing is drawn.
public static class Gizmos
{
    public static Color color;

    public static void DrawLine(Vector3 from, Vector3 to)
    {
    }
}

public class AudioSource : Behaviour
{
    bool paused;

    public bool isPlaying { get; private set; }

    public void Play() => (isPlaying, paused) = (true, false);
    public void Stop() => isPlaying = paused = false;
    public void Pause() => (paused, isPlaying) = (paused || isPlaying, false);

    // Resumes only what Pause paused.
    public void UnPause() => (isPlaying, paused) = (isPlaying || paused, false);
}

public static class AudioListener
{
    public static float volume = 1;
}

public class Animator : Behaviour
{
    readonly Dictionary<string, object> values = [];

    public void SetFloat(string name, float value) => values[name] = value;
    public float GetFloat(string name) => (float)values.GetValueOrDefault(name, 0f);
    public void SetBool(string name, bool value) => values[name] = value;
    public bool GetBool(string name) => (bool)values.GetValueOrDefault(name, false);
}

public static class Application
{
    public static event Action quitting;
    /// <summary>
    /// Raises quitting but leaves the process running, unlike Unity, which closes a built player.
    /// </summary>
    public static void Quit() => quitting?.Invoke();
}
