/*
 * The motherboard of a computer: its slots for graphics cards, which a multi-GPU bridge spans.
 */
using System.Collections.Generic;
using UnityEngine;

public class Motherboard : MonoBehaviour
{
    public List<Slot> gpuSlots = new List<Slot>();
}
