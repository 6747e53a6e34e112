/*
 * Weather asset tagged with one of three weather kinds.
 */
using UnityEngine;

public enum UniqueWeatherType
{
    Calm,
    Rain,
    Storm
}

public class SO_Weather : ScriptableObject
{
    public UniqueWeatherType uniqueWeatherType;
}
