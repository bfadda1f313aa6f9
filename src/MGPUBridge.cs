/*
 * Marks the multi-GPU bridge of a graphics card. It slides on after the card is screwed in and
 * moves to the first GPU slot that holds a card.
 */
using UnityEngine;

public class MGPUBridge : MonoBehaviour
{
}
