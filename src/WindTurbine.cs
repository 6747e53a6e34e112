/*
 * A component whose only state is the turbineOn flag.
 */
using UnityEngine;

public class WindTurbine : MonoBehaviour
{
    public bool turbineOn;
}
