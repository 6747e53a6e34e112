// Stand-in for the rest of the UnityEngine API that the scripts call (the Unity engine cannot run
// here): time, input, player prefs, debug rays, gizmos, animator parameters, renderers and assets,
// and the serialization attributes. What would be drawn is kept in lists that a caller can read back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        None, A, D, E, F, Q, R, S, W, Alpha1, Alpha2, Alpha3, Space, Tab, Escape, F3,
        LeftShift, LeftControl, PageUp, PageDown, Mouse0, Mouse1
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key) { return held.Contains(key); }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        /// <summary>
        /// An axis that was never set gives 0 here, while Unity throws for an axis not defined in
        /// its input settings.
        /// </summary>
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float value) ? value : 0f; }
    }

    /// <summary>
    /// Values live only in memory and are gone when the process ends, unlike Unity's PlayerPrefs,
    /// which are stored between runs.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public static void SetFloat(string key, float value) { floats[key] = value; }

        public static float GetFloat(string key) { return floats.TryGetValue(key, out float value) ? value : 0f; }
    }

    public static class Debug
    {
        public static readonly List<(Vector3 start, Vector3 dir, Color color)> Rays = new List<(Vector3, Vector3, Color)>();

        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { Rays.Add((start, dir, color)); }
    }

    /// <summary>Cube: b is the size; sphere: b.x is the radius.</summary>
    public static class Gizmos
    {
        public static readonly List<(string shape, Vector3 a, Vector3 b, Color color)> Drawn = new List<(string, Vector3, Vector3, Color)>();

        public static Color color { get; set; } = new Color(1f, 1f, 1f);

        public static void DrawLine(Vector3 from, Vector3 to) { Drawn.Add(("Line", from, to, color)); }

        public static void DrawCube(Vector3 center, Vector3 size) { Drawn.Add(("Cube", center, size, color)); }

        public static void DrawSphere(Vector3 center, float radius) { Drawn.Add(("Sphere", center, new Vector3(radius, radius, radius), color)); }
    }

    /// <summary>Parameters are kept by name; a trigger reads true once set.</summary>
    public class Animator : Behaviour
    {
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetFloat(string name, float value) { parameters[name] = value; }

        public float GetFloat(string name) { return parameters.TryGetValue(name, out object value) ? (float)value : 0f; }

        public void SetBool(string name, bool value) { parameters[name] = value; }

        public void SetInteger(string name, int value) { parameters[name] = value; }

        /// <summary>
        /// The value stays true here, while in Unity a trigger is reset once a transition consumes
        /// it.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = true; }
    }

    public class Mesh : Object
    {
    }

    public class Material : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Light : Behaviour
    {
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        /// <summary>
        /// The text is dropped here; in Unity it is shown in the Inspector.
        /// </summary>
        public TooltipAttribute(string tooltip) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type) { this.type = type; }
    }
}
