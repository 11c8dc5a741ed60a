// Stand-in for the Unity engine (not Unity): keys, logs, materials, sounds (logged) and attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public enum KeyCode
{
    UpArrow,
    DownArrow,
    LeftArrow,
    RightArrow,
    Z
}

public static class Input
{
    static HashSet<KeyCode> held = new HashSet<KeyCode>();
    static HashSet<KeyCode> previous = new HashSet<KeyCode>();

    internal static void NextFrame(KeyCode[] keys)
    {
        previous = held;
        held = new HashSet<KeyCode>(keys);
    }

    public static bool GetKey(KeyCode key) => held.Contains(key);
    /// <summary>True only on the frame the key becomes held.</summary>
    public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !previous.Contains(key);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    /// <summary>
    /// Draws nothing, unlike Unity, which shows the ray in the Scene view.
    /// </summary>
    public static void DrawRay(Vector3 start, Vector3 direction, Color color = default(Color)) { }
}

public class Material : Object { }

public class MeshRenderer : Component
{
    public Material material;
}

public class AudioClip : Object { }

public class AudioSource : Component
{
    /// <summary>
    /// Writes a log line instead of playing sound, unlike Unity.
    /// </summary>
    public void PlayOneShot(AudioClip clip) => Debug.Log(name + " plays " + clip.name);
}

public class TooltipAttribute : Attribute
{
    public TooltipAttribute(string tooltip) { }
}

public class SpaceAttribute : Attribute
{
    public SpaceAttribute(float height) { }
}

public class HideInInspector : Attribute { }

public class ContextMenu : Attribute
{
    public ContextMenu(string itemName) { }
}
