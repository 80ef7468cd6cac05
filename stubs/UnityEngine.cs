// Stand-in for the Unity engine: what src/ calls, on System.Numerics, and its frame loop; no physics, flat transforms, a seeded Random.
global using Quaternion = System.Numerics.Quaternion;
global using Vector3 = System.Numerics.Vector3;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Reflection;

namespace UnityEngine;

public class SerializeField : Attribute { }
public class HideInInspector : Attribute { }
public enum KeyCode { W, S, A, D, Space, Escape }
public enum ForceMode { Impulse }
public enum Space { Self }
public record struct Keyframe(float time, float value);
public record struct ContactPoint(Vector3 point);
public class Collider : Component { }
public static class Time { public static float deltaTime, time; }
public static class Mathf { public const float Epsilon = float.Epsilon; }

public static class Numerics
{
    const float radians = MathF.PI / 180;

    extension(Vector3 v)
    {
        public float y => v.Y;
        public float z => v.Z;
        public static Vector3 zero => default;
        public static Vector3 forward => Vector3.UnitZ;
        public static Vector3 back => -Vector3.UnitZ;
        public static Vector3 up => Vector3.UnitY;
        public static Vector3 down => -Vector3.UnitY;
        public static float SqrMagnitude(Vector3 vector) => vector.LengthSquared();
    }

    extension(Quaternion q)
    {
        public static Quaternion Euler(float x, float y, float z) => Quaternion.CreateFromYawPitchRoll(y * radians, x * radians, z * radians);
        public static Quaternion Euler(Vector3 euler) => Quaternion.Euler(euler.X, euler.Y, euler.Z);
        public Vector3 eulerAngles => angles(Matrix4x4.CreateFromQuaternion(q));
    }

    static Vector3 angles(Matrix4x4 m) => new Vector3(MathF.Asin(-m.M32), MathF.Atan2(m.M31, m.M33), MathF.Atan2(m.M12, m.M22)) / radians + Vector3.Zero;
}

public static class Random
{
    static readonly System.Random source = new(1);
    public static float value => source.NextSingle();
}

public static class Application
{
    public static bool quit_requested;
    public static void Quit() => quit_requested = true;
}

public static class Input
{
    public static readonly HashSet<KeyCode> held = new(), pressed = new();
    public static bool GetKey(KeyCode key) => held.Contains(key) || pressed.Contains(key);
    public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
    public static bool anyKeyDown => pressed.Count > 0;
}

public class AnimationCurve(params Keyframe[] keys)
{
    public float Evaluate(float time)
    {
        int i = Math.Clamp(keys.Count(k => k.time < time), 1, keys.Length - 1);
        var (a, b) = (keys[i - 1], keys[i]);
        return float.Lerp(a.value, b.value, Math.Clamp((time - a.time) / (b.time - a.time), 0, 1));
    }
}

public class GameObject
{
    public string tag;
    public Transform transform => (Transform)components[0];
    internal readonly List<Component> components = new();

    public GameObject()
    {
        AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public bool CompareTag(string tag) => this.tag == tag;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T AddComponent<T>() where T : Component, new()
    {
        components.Add(new T { gameObject = this });
        return (T)components[^1];
    }
    public void SendMessage(string methodName, object value) => components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Call(methodName, value));
}

public class Component
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
}

public class Transform : Component
{
    /// <summary>
    /// Position is world space and moving a transform never moves its children, unlike Unity;
    /// parent is used only by GetChild.
    /// </summary>
    public Transform parent;
    public Vector3 position;
    public Quaternion rotation = Quaternion.Identity;
    /// <summary>
    /// Here the local rotation is the same field as the world rotation, unlike Unity, where it is
    /// relative to the parent.
    /// </summary>
    public Quaternion localRotation { get => rotation; set => rotation = value; }

    public Transform GetChild(int index) => Engine.objects.Select(o => o.transform).Where(t => t.parent == this).ElementAt(index);
    public void Translate(Vector3 translation, Space relativeTo = Space.Self) => position += Vector3.Transform(translation, rotation);
    public void Rotate(Vector3 eulers) => rotation *= Quaternion.Euler(eulers);
    public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
    public void LookAt(Transform target) => rotation = Quaternion.CreateFromRotationMatrix(Matrix4x4.CreateWorld(Vector3.Zero, position - target.position, Vector3.UnitY));
}

public class Rigidbody : Component
{
    public bool isKinematic;
    public Vector3 velocity;
    /// <summary>
    /// Mode and mass are ignored and the force goes straight into velocity, and nothing integrates
    /// velocity or applies gravity, unlike Unity's physics.
    /// </summary>
    public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
}

public class Animator : Component
{
    readonly Dictionary<string, bool> values = new();
    public void SetBool(string name, bool value) => values[name] = value;
    /// <summary>
    /// A trigger here stays true until it is set otherwise, unlike Unity, where a transition
    /// consumes it.
    /// </summary>
    public void SetTrigger(string name) => values[name] = true;
    public bool GetBool(string name) => values.GetValueOrDefault(name);
}

public class Collision(GameObject other, Vector3 point)
{
    public GameObject gameObject => other;
    public ContactPoint GetContact(int index) => new[] { new ContactPoint(point) }[index];
}

public class MonoBehaviour : Component
{
    public void Invoke(string methodName, float time) => StartCoroutine(Later(methodName, Time.time + time));
    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            Engine.routines.Add(routine);
        }
    }

    IEnumerator Later(string methodName, float time)
    {
        while (Time.time < time)
        {
            yield return null;
        }
        Call(methodName);
    }

    /// <summary>
    /// Only non-public instance methods are found, so a public Start, Update or message handler is
    /// never called, unlike Unity, where access level does not matter.
    /// </summary>
    internal void Call(string name, object value = null) => GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, value == null ? null : [value]);
}

public static class Engine
{
    public static readonly List<GameObject> objects = new();
    internal static readonly List<IEnumerator> routines = new();
    static readonly HashSet<MonoBehaviour> started = new();

    public static void Reset()
    {
        objects.Clear();
        routines.Clear();
    }

    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        var behaviours = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        behaviours.Where(started.Add).ToList().ForEach(b => b.Call("Start"));
        behaviours.ForEach(b => b.Call("Update"));
        routines.ToList().Where(r => !r.MoveNext()).ToList().ForEach(r => routines.Remove(r));
        Input.pressed.Clear();
    }
}
