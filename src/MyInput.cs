/*
 * Maps action names to keys read through Unity's Input class: a button is its main key pressed
 * this frame, and an axis is the main key minus the negative key.
 */
using System.Collections.Generic;
using UnityEngine;

public class Keybind
{
    public KeyCode MainKey;
    public KeyCode NegativeKey;

    public Keybind(KeyCode mainKey, KeyCode negativeKey = KeyCode.None)
    {
        MainKey = mainKey;
        NegativeKey = negativeKey;
    }
}

/// <summary>
/// The game's named buttons and axes over their bound keys.
/// </summary>
public static class MyInput
{
    public static readonly Dictionary<string, Keybind> Keybinds = new Dictionary<string, Keybind>
    {
        { "Interact", new Keybind(KeyCode.E) },
        { "Cancel", new Keybind(KeyCode.Escape) },
        { "Inventory", new Keybind(KeyCode.Tab) },
        { "GameInfo", new Keybind(KeyCode.F3) },
        { "RMB", new Keybind(KeyCode.Mouse1) },
        { "Walk", new Keybind(KeyCode.W, KeyCode.S) },
        { "Strafe", new Keybind(KeyCode.D, KeyCode.A) }
    };

    /// <summary>
    /// An unknown name throws, as the dictionary indexer does for a missing key.
    /// </summary>
    public static bool GetButtonDown(string name)
    {
        return Input.GetKeyDown(Keybinds[name].MainKey);
    }

    public static float GetAxis(string name)
    {
        // W and S held together give 1 - 1 = 0.
        return (Input.GetKey(Keybinds[name].MainKey) ? 1f : 0f) - (Input.GetKey(Keybinds[name].NegativeKey) ? 1f : 0f);
    }
}
