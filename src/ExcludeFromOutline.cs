/*
 * Marks an object that the outline effect leaves out.
 */
using UnityEngine;

public class ExcludeFromOutline : MonoBehaviour
{
}
