/*
 * Marks the pump block of a liquid cooler. It rises off its block while the cooler is installed or
 * removed, and a radiator in the same combo connects to it.
 */
using UnityEngine;

public class Pump : MonoBehaviour
{
}
