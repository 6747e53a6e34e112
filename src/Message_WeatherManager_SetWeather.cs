/*
 * Network message for a weather change; the constructor stores the weather's unique type as an int
 * index, plus whether the change is instant.
 */
using System;
using UnityEngine;

/// <summary>Changes the active weather.</summary>
[Serializable]
public class Message_WeatherManager_SetWeather : Message_NetworkBehaviour
{
	public int weatherIndex;
	public bool instant;

	public Message_WeatherManager_SetWeather(Messages type, MonoBehaviour_Network behaviour, Weather weather, bool instant) : base(type, behaviour)
	{
		weatherIndex = (int)weather.so_weather.uniqueWeatherType;
		this.instant = instant;
	}
}
