// Stand-in for the Unity engine (not Unity): rigidbodies and sphere colliders; bodies never collide.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public enum ForceMode
{
    Acceleration
}

public class Rigidbody : Component
{
    public Vector3 velocity;
    public float drag;
    Vector3 acceleration;

    /// <summary>Gathered until the next physics step, then applied for deltaTime.</summary>
    public void AddForce(Vector3 force, ForceMode mode) => acceleration += force;

    internal void Step(float deltaTime)
    {
        velocity += acceleration * deltaTime;
        acceleration = Vector3.zero;
        velocity = velocity * Math.Max(0f, 1 - drag * deltaTime);
        transform.position += velocity * deltaTime;
    }
}

/// <summary>A sphere around its object's position.</summary>
public class Collider : Component
{
    public float radius = 0.5f;
    public bool isTrigger;

    internal bool Touches(Vector3 centre, float otherRadius) => Vector3.Distance(centre, transform.position) <= radius + otherRadius;
}

public struct LayerMask
{
    public int value;

    public static implicit operator int(LayerMask mask) => mask.value;
    public static implicit operator LayerMask(int value) => new LayerMask { value = value };
}

public static class Physics
{
    /// <summary>Colliders of active objects on the mask's layers that touch the sphere.</summary>
    public static Collider[] OverlapSphere(Vector3 position, float radius, LayerMask layerMask)
    {
        List<Collider> found = new List<Collider>();
        foreach (Collider collider in Engine.Active<Collider>())
        {
            if ((layerMask & (1 << collider.gameObject.layer)) == 0) continue;
            if (collider.Touches(position, radius)) found.Add(collider);
        }
        return found.ToArray();
    }

    static HashSet<(Collider trigger, Collider other)> touching = new HashSet<(Collider, Collider)>();

    /// <summary>Moves the bodies, then sends OnTriggerEnter for each overlap new since last step.</summary>
    internal static void Step()
    {
        foreach (Rigidbody body in Engine.Active<Rigidbody>()) body.Step(Time.deltaTime);
        List<Collider> colliders = new List<Collider>(Engine.Active<Collider>());
        HashSet<(Collider trigger, Collider other)> now = new HashSet<(Collider, Collider)>();
        foreach (Collider trigger in colliders.FindAll(c => c.isTrigger))
        {
            foreach (Collider other in colliders)
            {
                if (other.gameObject == trigger.gameObject || !other.Touches(trigger.transform.position, trigger.radius)) continue;
                now.Add((trigger, other));
                if (!touching.Contains((trigger, other))) trigger.gameObject.components.ForEach(c => (c as MonoBehaviour)?.SendMessage("OnTriggerEnter", other));
            }
        }
        touching = now;
    }
}
