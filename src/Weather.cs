/*
 * A component whose only content is one SO_Weather reference.
 */
using UnityEngine;

public class Weather : MonoBehaviour
{
    public SO_Weather so_weather;
}
