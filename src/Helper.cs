using System;
using System.Collections.Generic;
using UnityEngine;

public static class Helper
{
    private static readonly Dictionary<string, string> terms = new Dictionary<string, string>
    {
        { "Game/PickUp", "Pick up" },
        { "Game/PickUpX", "Pick up {itemX}" },
        { "Game/LaunchFirework", "Launch firework" },
        { "Game/Open", "Open" },
        { "Game/NotEnoughReputation", "Not enough reputation" },
        { "Game/InStock", "In stock: {itemX}" },
        { "Game/OutOfStock", "Out of stock" },
        { "Game/Tier", "Tier" }
    };

    /// <summary>
    /// The English text of a term; an unknown term returns itself.
    /// </summary>
    public static string GetTerm(string term, bool withParameters = false)
    {
        if (!terms.TryGetValue(term, out string text))
        {
            return term;
        }
        return withParameters ? text.Replace("{itemX}", LocalizationParameters.itemX) : text;
    }

    public static bool LocalPlayerIsWithinDistance(Vector3 position, float distance)
    {
        return Vector3.Distance(ComponentManager<Network_Player>.Value.transform.position, position) <= distance;
    }

    /// <summary>
    /// The value's place between fromMin and fromMax, put between toMin and toMax.
    /// </summary>
    public static float MapValue(float fromMin, float fromMax, float value, float toMin, float toMax)
    {
        return toMin + (value - fromMin) / (fromMax - fromMin) * (toMax - toMin);
    }

    /// <summary>
    /// Eases toward the target; smoothing is the part of the gap left after one second.
    /// </summary>
    public static float Damp(float source, float target, float smoothing, float deltaTime)
    {
        return Mathf.Lerp(source, target, 1f - (float)Math.Pow(smoothing, deltaTime));
    }

    /// <summary>
    /// The ray from the main camera through the middle of the screen.
    /// </summary>
    public static bool HitAtCursor(out RaycastHit hit, float distance)
    {
        Transform camera = Camera.main.transform;
        return Physics.Raycast(new Ray(camera.position, camera.forward), out hit, distance, ~0);
    }

    /// <summary>
    /// A curve from start to end through the point height above their middle.
    /// </summary>
    public static Vector3 GetBezierCurveValue(Vector3 start, Vector3 end, float height, float t)
    {
        Vector3 control = (start + end) / 2f + Vector3.up * height * 2f;
        return (1f - t) * (1f - t) * start + 2f * (1f - t) * t * control + t * t * end;
    }
}
