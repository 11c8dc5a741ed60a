// Stand-in for the Unity engine (not Unity): rigidbodies, sphere colliders and layer masks, with
// no collisions between bodies.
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
            if (Vector3.Distance(position, collider.transform.position) <= radius + collider.radius) found.Add(collider);
        }
        return found.ToArray();
    }

    internal static void Step()
    {
        foreach (Rigidbody body in Engine.Active<Rigidbody>()) body.Step(Time.deltaTime);
    }
}
