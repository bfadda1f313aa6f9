/*
 * The hint shown while placing a water-cooling pipe node.
 */
using UnityEngine;

public class PipeDepthHint : MonoBehaviour
{
}
