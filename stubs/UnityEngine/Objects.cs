// Stand-in for the Unity engine (not Unity): objects, messages, timers; the host calls Engine.Frame.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public virtual string name { get; set; }
}

public class GameObject : Object
{
    public readonly Transform transform;
    public int layer;
    public bool activeSelf { get; private set; } = true;
    internal readonly List<Component> components = new List<Component>();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.Find(c => c is T) is T found ? found : default(T);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name { get => gameObject.name; set => gameObject.name = value; }
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

/// <summary>A child keeps its offset from its parent; turning is not passed on.</summary>
public class Transform : Component
{
    public Transform parent;
    Vector3 localPosition;
    Vector3 upDirection = Vector3.up;
    Vector3 forwardDirection = Vector3.forward;

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }
    public Vector3 up { get => upDirection; set { if (value != Vector3.zero) upDirection = value.normalized; } }
    public Vector3 forward { get => forwardDirection; set { if (value != Vector3.zero) forwardDirection = value.normalized; } }
    /// <summary>
    /// Derived from forward alone, ignoring up, unlike Unity, where right follows the full
    /// rotation.
    /// </summary>
    public Vector3 right => new Vector3(forwardDirection.z, 0, -forwardDirection.x).normalized;
}

public class MonoBehaviour : Component
{
    public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

    /// <summary>Runs to the first yield at once; the rest resumes in later frames.</summary>
    public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);

    internal void SendMessage(string methodName, params object[] args)
    {
        MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (method != null) method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
    }
}

public class WaitForSeconds
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public static class Engine
{
    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
    static readonly List<(IEnumerator routine, float due)> coroutines = new List<(IEnumerator, float)>();
    static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

    /// <summary>Empties the scene, the timers and the clock.</summary>
    public static void Clear()
    {
        objects.Clear();
        invokes.Clear();
        coroutines.Clear();
        started.Clear();
        Time.time = 0;
    }

    /// <summary>Keys, Awake and Start for new behaviours, Update, due timers, then physics.</summary>
    public static void Frame(float deltaTime, params KeyCode[] held)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        Input.NextFrame(held);
        List<MonoBehaviour> behaviours = new List<MonoBehaviour>(Active<MonoBehaviour>());
        List<MonoBehaviour> fresh = behaviours.FindAll(started.Add);
        // Awake waits for the first frame after the object is made, unlike Unity, which calls it
        // as soon as an active object gets the component.
        fresh.ForEach(b => b.SendMessage("Awake"));
        fresh.ForEach(b => b.SendMessage("Start"));
        behaviours.ForEach(b => b.SendMessage("Update"));
        foreach (var call in invokes.FindAll(i => i.due <= Time.time))
        {
            invokes.Remove(call);
            call.target.SendMessage(call.method);
        }
        foreach (var coroutine in coroutines.FindAll(c => c.due <= Time.time))
        {
            coroutines.Remove(coroutine);
            Resume(coroutine.routine);
        }
        Physics.Step();
    }

    internal static void Resume(IEnumerator routine)
    {
        if (routine.MoveNext()) coroutines.Add((routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
    }

    internal static IEnumerable<T> Active<T>()
    {
        // Only the object's own flag is checked, so a child of an inactive object still runs and
        // collides; in Unity it would count as inactive.
        foreach (GameObject gameObject in objects.FindAll(o => o.activeSelf))
        {
            foreach (Component component in gameObject.components)
            {
                if (component is T found) yield return found;
            }
        }
    }
}
